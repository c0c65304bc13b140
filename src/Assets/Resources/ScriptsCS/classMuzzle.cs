/*
 * Copies this object's world position each frame into a static field that other scripts can read
 * without a reference to it.
 */
using UnityEngine;

[System.Serializable]
public class classMuzzle : MonoBehaviour
{
	[System.NonSerialized] public static Vector3 muzzlePos;
	
	public classMuzzle()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		muzzlePos = transform.position;
	}

	public static void Main()
	{
	}
}
