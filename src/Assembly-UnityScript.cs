/*
 * Stores a Unity component's two-axis smoothing, which defaults to 20 on each axis and is raised
 * to at least 0.1 per axis when assigned.
 */
using System;

[System.Serializable]
public class MyClass : UnityEngine.MonoBehaviour 
{
    private UnityEngine.Vector2 _smoothing = new UnityEngine.Vector2(20f, 20f);

    public UnityEngine.Vector2 Smoothing 
    {
        get {
            return _smoothing;
        }
        set {
            _smoothing = value;
            // The negated test also lifts NaN to 0.1, so assigning (0, 50) stores (0.1, 50).
            if (!(_smoothing.x >= 0.1f)) _smoothing.x = 0.1f;
            if (!(_smoothing.y >= 0.1f)) _smoothing.y = 0.1f;
        }
    }
}
