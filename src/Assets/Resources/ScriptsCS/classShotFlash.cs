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
        Color _color_1296 = ((Component)transform).GetComponent<Renderer>().material.color;
        float _2 ;
        _color_1296.a = _2 = 0f;
        ((Component)transform).GetComponent<Renderer>().material.color = _color_1296;
    }

    public virtual IEnumerator ShotFlash()
    {
        float _1 ;
        float _color_1297 = _1 = 0.5f;
        Color _color_1298 ;
        Color _color_2836 = _color_1298 = ((Component)transform).GetComponent<Renderer>().material.color;
        float _5038 ;
        _color_2836.a = _5038 = _color_1297;
        ((Component)transform).GetComponent<Renderer>().material.color = _color_2836;
        yield return typeof(WaitForEndOfFrame);
        float _6 ;
        float _color_1300 = _6 = 0;
        Color _color_1301 ;
        Color _color_2838 = _color_1301 = ((Component)transform).GetComponent<Renderer>().material.color;
        float _5040 ;
        _color_2838.a = _5040 = _color_1300;
        ((Component)transform).GetComponent<Renderer>().material.color = _color_2838;
    }

    public virtual void Update()
    {
    }

    public static void Main()
    {
    }
}
