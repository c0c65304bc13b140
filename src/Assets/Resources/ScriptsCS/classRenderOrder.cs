/*
 * At Start, sets the render queue of this renderer's material to the inspector-set renderLayer,
 * changing its draw order.
 */
using UnityEngine;

[System.Serializable]
public class classRenderOrder : MonoBehaviour
{
	public int renderLayer;
	
	public classRenderOrder()
	{
	}

	public virtual void Start()
	{
		GetComponent<Renderer>().material.renderQueue = renderLayer ;
	}

	public static void Main()
	{
	}
}
