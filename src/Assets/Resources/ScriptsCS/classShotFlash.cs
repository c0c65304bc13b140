/*
 * Keeps a flash material invisible by setting its alpha to 0 at Start. The ShotFlash coroutine
 * raises the alpha to 0.5, waits, and then hides the material again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class classShotFlash : MonoBehaviour
{
    public classShotFlash()
    {	
    }

    public virtual void Start()
    {
        Color flashColor = transform.GetComponent<Renderer>().material.color;
        flashColor.a = 0f;
        transform.GetComponent<Renderer>().material.color = flashColor;
    }

    public virtual IEnumerator ShotFlash()
    {
        Color flashColor = transform.GetComponent<Renderer>().material.color;
        flashColor.a = 0.5f;
        transform.GetComponent<Renderer>().material.color = flashColor;
        // The coroutine pauses here, so alpha stays at 0.5 until it resumes. The colour is then
        // read again, so that other channel changes are kept.
        yield return typeof(WaitForEndOfFrame);
        flashColor = transform.GetComponent<Renderer>().material.color;
        flashColor.a = 0;
        transform.GetComponent<Renderer>().material.color = flashColor;
    }

    public virtual void Update()
    {
    }

    public static void Main()
    {
    }
}
