/*
 * Holds a target GameObject with an optional activator object and name, and exposes the activator
 * and the target's position.
 */
using UnityEngine;

public class HintObject
{
	private GameObject obj;
	private GameObject Activator;
	private string ActivatorName;
	
	public HintObject (GameObject obj)
	{
		this.obj = obj;
	}

	public HintObject (GameObject obj, string ActivatorName)
	{
		this.obj = obj;
		this.ActivatorName = ActivatorName;
	}
	
	public HintObject (GameObject obj, GameObject Activator, string ActivatorName)
	{
		this.obj = obj;
		this.Activator = Activator;
		this.ActivatorName = ActivatorName;
	}
	
	public GameObject GetActivator ()
	{
		return Activator;
	}	
	
	/// <summary>
	/// Reads the position live, so it follows the object; fails if obj is null or destroyed.
	/// </summary>
	public Vector3 GetObjectPosition ()
	{
		return obj.transform.position;
	}
}
