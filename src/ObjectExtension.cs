/*
 * Calling obj.DontDestroyOnLoad() marks the object persistent and records it, so
 * DestroyAllSavedObjects can later destroy every recorded object.
 */
using System.Collections.Generic;
using UnityEngine;
 
public static class ObjectExtension
{
	public static List<GameObject> savedObjects = new List<GameObject>();
	public static void DontDestroyOnLoad(this GameObject obj)
	{
		savedObjects.Add(obj);
		GameObject.DontDestroyOnLoad(obj);
	}

	public static void DestroyAllSavedObjects()
	{
		foreach (GameObject go in savedObjects)
		{
			GameObject.Destroy(go);
		}
	}
}
