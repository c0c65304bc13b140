/*
 * An empty MonoBehaviour: every callback and the static Main have no body.
 */
using UnityEngine;

[System.Serializable]
public class classMainMenu : MonoBehaviour
{
	public classMainMenu()
	{	
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
	}

	public static void Main()
	{
	}
}
