/*
 * Finds an object by exact name among every loaded object of a type, inactive ones included, and
 * returns the first match or null.
 */
using UnityEngine;

public class ObjectsRef : MonoBehaviour
{

	public static Object FindDisabledObject (string name, System.Type type)
	{
		Object[] objArray = Resources.FindObjectsOfTypeAll(type);
		foreach (Object resObject in objArray)
		{
			// The cast needs type to be GameObject, and the match must also have a root object
			// named "@Scene".
			if (resObject.name == name && ((GameObject)resObject).transform.root.name == "@Scene")
				return resObject;
		}
		
		return null;
	}

	public static Object FindDisabledObjectOnPlayMode (string name, System.Type type)
	{
		Object[] objArray = Resources.FindObjectsOfTypeAll(type);
		foreach (Object resObject in objArray)
		{
			if (resObject.name == name)
				return resObject;
		}
		
		return null;
	}
}
