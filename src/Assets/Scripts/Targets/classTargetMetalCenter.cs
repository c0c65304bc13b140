/*
 * Makes a target marker invisible by setting its material alpha to zero at start; Heal and Heal2
 * do the same and also retag it as Target1 or Target2.
 */
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class classTargetMetalCenter : MonoBehaviour
{
    public virtual void Start()
    {
        // Color is a struct, so it is copied, changed and assigned back to the material.
        Color tmp = ((Renderer) transform.GetComponent(typeof(Renderer))).material.color;
        tmp.a = 0;
        ((Renderer) transform.GetComponent(typeof(Renderer))).material.color = tmp;
    }

    public virtual void Heal()
    {
        Color tmp = ((Renderer) transform.GetComponent(typeof(Renderer))).material.color;
        tmp.a = 0;
        ((Renderer) transform.GetComponent(typeof(Renderer))).material.color = tmp;
        transform.tag = "Target1";
    }

    public virtual void Heal2()
    {
        Color tmp = ((Renderer) transform.GetComponent(typeof(Renderer))).material.color;
        tmp.a = 0;
        ((Renderer) transform.GetComponent(typeof(Renderer))).material.color = tmp;
        transform.tag = "Target2";
    }
}
