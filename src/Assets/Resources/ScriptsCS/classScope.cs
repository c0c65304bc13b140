/*
 * Slides a scope camera's viewport up onto the screen and back down, sizing it from the static
 * scope settings on classGun. Start caches the screen size, computes the target rect values and
 * parks the view at the off position. The ScopeOn and ScopeOff coroutines move cameraY by 0.12 per
 * frame toward their target. Update writes the rect every frame, so the coroutines only need to
 * change the fields.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class classScope : MonoBehaviour
{
    public float cameraYscopeOn;
    public float cameraYscopeOff;
    public float cameraX;
    public float cameraY;
    public float cameraW;
    public float cameraH;
    public float ScreenWidth;
    public float ScreenHeight;

    public classScope()
    {
    }

    public virtual void Start()
    {
        this.ScreenWidth = UnityEngine.Screen.width;
        this.ScreenHeight = UnityEngine.Screen.height;
        this.InitializeScopeAttributes();
        this.cameraY = this.cameraYscopeOff;
    }

    public virtual void InitializeScopeAttributes()
    {
        if (classGun.isScoped)
        {
            if (classGun.scopeSmall)
            {
                this.cameraYscopeOn = 0.27f;
                // Scaling the width by height over width keeps the viewport square in pixels; on
                // 1920x1080, 0.45 times 0.5625 gives about 0.253.
                this.cameraW = 0.45f * (this.ScreenHeight / this.ScreenWidth);
                this.cameraH = 0.45f;
            }
            else
            {
                this.cameraYscopeOn = 0.21f;
                this.cameraW = 0.58f * (this.ScreenHeight / this.ScreenWidth);
                this.cameraH = 0.58f;
            }
            this.cameraYscopeOff = -0.58f;
            GetComponent<Camera>().fov = classGun.scopeFOV;
            // This works out to 0.5 minus half of cameraW, which centres the view horizontally;
            // with a width of 0.253 it gives about 0.373.
            this.cameraX = ((this.ScreenWidth / 2f) - ((this.cameraW * this.ScreenWidth) / 2f)) / this.ScreenWidth;
        }
        else
        {
            this.cameraYscopeOff = -0.58f;
            // Setting the on position equal to the off position keeps ScopeOn's loop from running
            // when the gun has no scope.
            this.cameraYscopeOn = this.cameraYscopeOff;
            this.cameraW = 0.58f * (this.ScreenHeight / this.ScreenWidth);
            this.cameraH = 0.58f;
            this.cameraX = ((this.ScreenWidth / 2f) - ((this.cameraW * this.ScreenWidth) / 2f)) / this.ScreenWidth;
        }
    }

    public virtual IEnumerator ScopeOff()
    {
        while (this.cameraY > this.cameraYscopeOff)
        {
            this.cameraY -= 0.12f;
            if (!(this.cameraY >= this.cameraYscopeOff))
            {
                this.cameraY = this.cameraYscopeOff;
            }
            yield return null;
        }
        // The values are recomputed once the view is hidden, so changes to classGun's scope
        // settings apply on the next ScopeOn.
        this.InitializeScopeAttributes();
    }

    public virtual IEnumerator ScopeOn()
    {
        this.InitializeScopeAttributes();
        while (this.cameraY < this.cameraYscopeOn)
        {
            this.cameraY += 0.12f;
            if (!(this.cameraY <= this.cameraYscopeOn))
            {
                this.cameraY = this.cameraYscopeOn;
            }
            yield return null;
        }
    }

    public virtual void Update()
    {
        GetComponent<Camera>().rect = new UnityEngine.Rect(this.cameraX, this.cameraY, this.cameraW, this.cameraH);
    }

    public static void Main()
    {
    }
}
