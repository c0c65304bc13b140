/*
 * Tests single game scripts on objects built by hand, with no menu or level loaded. xUnit makes a
 * new instance for each test, so the constructor clears the engine and the static gun flags
 * through Play.Fresh and sets an 800 by 480 screen before anything is built. AddComponent sends
 * Awake at once, and only the first Engine.Frame sends Start. So fields set right after
 * AddComponent, as Target's setup does, are in place when Start reads them. Time then passes in
 * whole frames of 1/40 s.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ComponentTests
{
    public ComponentTests()
    {
        Play.Fresh();
        Screen.width = 800;
        Screen.height = 480;
    }

    /// <summary>
    /// With a null parent the plate stays at the root, as in
    /// MetalCentreStartsClearAndHealsToItsTag. The Renderer is what Alpha reads back.
    /// </summary>
    static GameObject Plate(string name, Transform parent)
    {
        GameObject plate = new GameObject(name);
        plate.transform.parent = parent;
        plate.AddComponent<Renderer>();
        plate.AddComponent<classTargetMetalCenter>();
        return plate;
    }

    /// <summary>
    /// Builds a root named Target with the two plates that the target scripts and Play.Find look up
    /// by name, then adds T to the root. setup runs between Awake and Start.
    /// </summary>
    static T Target<T>(Action<T> setup) where T : MonoBehaviour, new()
    {
        GameObject target = new GameObject("Target");
        Plate("Target_Metal_White", target.transform);
        Plate("Target_Metal_White2", target.transform);
        T script = target.AddComponent<T>();
        setup(script);
        return script;
    }

    static float Alpha(GameObject shown)
    {
        return shown.transform.GetComponent<Renderer>().material.color.a;
    }

    /// <summary>
    /// Rows are (isHorizontal2, isRight, x, y) at full extension. An upright target rises 3 on y; a
    /// sideways one moves 3 on x, right with isRight and left without. At 0.9 s the one-second
    /// waits have not run out, so the target is still at the origin. By 1.7 s it is out, and by 4.5
    /// s, past timeOn of 2, it is back.
    /// </summary>
    [Theory]
    [InlineData(false, false, 0, 3)]
    [InlineData(true, true, 3, 0)]
    [InlineData(true, false, -3, 0)]
    public void TargetComesOutByPathHeightAndGoesBackAfterTimeOn(bool side, bool right, float x, float y)
    {
        classTarget target = Target<classTarget>(t =>
        {
            t.isHorizontal2 = side;
            t.isRight = right;
            t.pathHeight = 3;
            t.timeWaitLower = t.timeWaitUpper = 1;
            t.timeOn = 2;
        });
        classHost.Wait(0.9f);
        Assert.Equal(0, target.transform.position.x + target.transform.position.y);
        classHost.Wait(0.8f);
        Assert.Equal(x, target.transform.position.x, 0.2);
        Assert.Equal(y, target.transform.position.y, 0.2);
        classHost.Wait(2.8f);
        Assert.Equal(0, target.transform.position.x, 0.2);
        Assert.Equal(0, target.transform.position.y, 0.2);
    }

    [Fact]
    public void TargetHoldsStillWhilePausedAndGoesDownAtOnceWhenShot()
    {
        classTarget target = Target<classTarget>(t =>
        {
            t.pathHeight = 3;
            t.timeWaitLower = t.timeWaitUpper = 1;
            t.timeOn = 20;
        });
        // isPaused is static, which is why Play.Fresh clears it for the next test.
        classGun.isPaused = true;
        classHost.Wait(3);
        Assert.Equal(0, target.transform.position.y);
        classGun.isPaused = false;
        classHost.Wait(0.6f);
        Assert.Equal(3, target.transform.position.y, 0.2);
        // The shot takes the target down within 1.2 s although timeOn of 20 is far off. After it
        // rises again, 0.25 s brings it to about 1.65 of 3.
        target.targetShot();
        classHost.Wait(1.2f);
        Assert.Equal(0, target.transform.position.y, 0.2);
        Play.Until(() => target.transform.position.y > 0.1f);
        classHost.Wait(0.25f);
        Assert.Equal(1.65, target.transform.position.y, 0.2);
    }

    [Fact]
    public void HorizontalTargetRunsRightByPathLengthAndBackAfterThreeSeconds()
    {
        classTarget target = Target<classTarget>(t =>
        {
            t.isHorizontal = true;
            t.pathLength = 4;
            t.speed = 0.5f;
        });
        // Until stops on the first frame with x at least 4, and the exact equality checks the
        // target is not carried past pathLength.
        Play.Until(() => target.transform.position.x >= 4);
        Assert.Equal(4, target.transform.position.x);
        float arrived = Time.time;
        Play.Until(() => target.transform.position.x <= 0);
        // The time out is measured from arrival at 4 to the frame it is back at 0 or less.
        Assert.InRange(Time.time - arrived, 3, 3.5);
    }

    [Theory]
    [InlineData(false, "Target2", "Target1")]
    [InlineData(true, "Target1", "Untagged")]
    public void TargetHealGivesTheMetalCentresTheirTags(bool single, string white, string white2)
    {
        classTarget target = Target<classTarget>(t =>
        {
            t.isSingle = single;
            t.isDouble = true;
            t.isStatic = true;
        });
        // StartCoroutine runs the coroutine up to its first yield at once, so the tags are read
        // without stepping a frame.
        target.StartCoroutine(target.fncHeal());
        Assert.Equal(white, Play.Find("Target_Metal_White").tag);
        Assert.Equal(white2, Play.Find("Target_Metal_White2").tag);
    }

    [Fact]
    public void SoldierStepsOutSidewaysAndBackThenHeals()
    {
        classTargetSoldier soldier = Target<classTargetSoldier>(t =>
        {
            t.isDouble = true;
            t.pathHeight = 3;
            t.timeWaitLower = t.timeWaitUpper = 1;
            t.timeOn = 2;
        });
        // The soldier moves pathHeight (3) along x, not y. After its return both plates carry
        // their double-target tags again.
        classHost.Wait(1.7f);
        Assert.Equal(3, soldier.transform.position.x, 0.2);
        classHost.Wait(2.3f);
        Assert.Equal(0, soldier.transform.position.x, 0.2);
        Assert.Equal("Target2", Play.Find("Target_Metal_White").tag);
        Assert.Equal("Target1", Play.Find("Target_Metal_White2").tag);
        Play.Until(() => soldier.transform.position.x > 2.9f);
        soldier.targetShot();
        Play.Until(() => soldier.transform.position.x < 0.1f);
        Play.Until(() => soldier.transform.position.x > 0.1f);
        classHost.Wait(0.25f);
        Assert.Equal(1.65, soldier.transform.position.x, 0.2);
    }

    [Fact]
    public void MetalCentreStartsClearAndHealsToItsTag()
    {
        GameObject plate = Plate("Plate", null);
        classTargetMetalCenter centre = (classTargetMetalCenter)plate.GetComponent(typeof(classTargetMetalCenter));
        // The first frame runs the centre's Start, which leaves the plate clear. Heal and Heal2
        // each set a tag and clear the white just put on the plate.
        Engine.Frame();
        Assert.Equal(0, Alpha(plate));
        plate.transform.GetComponent<Renderer>().material.color = Color.white;
        centre.Heal();
        Assert.Equal("Target1", plate.tag);
        Assert.Equal(0, Alpha(plate));
        plate.transform.GetComponent<Renderer>().material.color = Color.white;
        centre.Heal2();
        Assert.Equal("Target2", plate.tag);
        Assert.Equal(0, Alpha(plate));
    }

    [Theory]
    [InlineData(true, false, 0.21f)]
    [InlineData(true, true, 0.27f)]
    [InlineData(false, false, -0.58f)]
    public void ScopeCameraSlidesUpForScopedGunsAndDownOnScopeOff(bool scoped, bool small, float up)
    {
        classGun.isScoped = scoped;
        classGun.scopeSmall = small;
        GameObject scope = new GameObject("Scope");
        Camera camera = scope.AddComponent<Camera>();
        classScope script = scope.AddComponent<classScope>();
        Engine.Frame();
        Assert.Equal(-0.58f, camera.rect.y, 3);
        script.StartCoroutine(script.ScopeOn());
        classHost.Wait(0.5f);
        Assert.Equal(up, camera.rect.y, 3);
        script.StartCoroutine(script.ScopeOff());
        classHost.Wait(0.5f);
        Assert.Equal(-0.58f, camera.rect.y, 3);
    }

    [Fact]
    public void ShotFlashShowsForOneFrame()
    {
        GameObject flash = new GameObject("Flash");
        flash.AddComponent<Renderer>();
        classShotFlash script = flash.AddComponent<classShotFlash>();
        Engine.Frame();
        Assert.Equal(0, Alpha(flash));
        // The first step runs inside StartCoroutine and shows the flash at 0.5. A routine resumes
        // only on a later frame, so the next Frame clears it.
        script.StartCoroutine(script.ShotFlash());
        Assert.Equal(0.5f, Alpha(flash));
        Engine.Frame();
        Assert.Equal(0, Alpha(flash));
    }

    [Fact]
    public void SpriteAnimStepsThroughItsTilesThenIsDestroyed()
    {
        GameObject explosion = new GameObject("Explosion");
        Material material = explosion.AddComponent<Renderer>().material;
        classSpriteAnim anim = explosion.AddComponent<classSpriteAnim>();
        // A 2 by 2 sheet gives tiles of half the texture on each axis, hence the 0.5 by 0.5 scale.
        // The object is still there after three frames and gone after the fourth, when the frame's
        // end drops destroyed objects.
        anim.hitSpriteDimension = 2;
        anim.frameDelay = 2;
        Engine.Frame();
        Assert.Equal(new Vector2(0.5f, 0.5f), material.GetTextureScale("_MainTex"));
        Assert.Equal(new Vector2(0.5f, 0), material.GetTextureOffset("_MainTex"));
        Engine.Frame();
        Assert.Equal(new Vector2(1, 0.5f), material.GetTextureOffset("_MainTex"));
        Engine.Frame();
        Assert.Single(Object.FindObjectsOfType(typeof(classSpriteAnim)));
        Engine.Frame();
        Assert.Empty(Object.FindObjectsOfType(typeof(classSpriteAnim)));
    }

    [Fact]
    public void MuzzleFollowsItsTransform()
    {
        GameObject muzzle = new GameObject("Muzzle");
        muzzle.AddComponent<classMuzzle>();
        muzzle.transform.position = new Vector3(1, 2, 3);
        Engine.Frame();
        Assert.Equal(new Vector3(1, 2, 3), classMuzzle.muzzlePos);
    }

    [Fact]
    public void RenderOrderSetsTheRenderQueue()
    {
        GameObject shown = new GameObject("Shown");
        Material material = shown.AddComponent<Renderer>().material;
        shown.AddComponent<classRenderOrder>().renderLayer = 3000;
        Engine.Frame();
        Assert.Equal(3000, material.renderQueue);
    }

    [Fact]
    public void SmoothingIsRaisedToATenthOnEachAxis()
    {
        MyClass smoothing = new GameObject("Smoothing").AddComponent<MyClass>();
        // The setter raises each axis to at least 0.1, so 0.05 becomes 0.1 while 5 is kept.
        smoothing.Smoothing = new Vector2(0.05f, 5);
        Assert.Equal(new Vector2(0.1f, 5), smoothing.Smoothing);
    }
}
