/*
 * Extension helpers that turn a Hashtable into a typed Dictionary and fetch a component, adding it
 * first when the GameObject lacks one.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
 
public static class Extensions
{
    public static Dictionary<K, V> ToDictionary<K, V>(this System.Collections.Hashtable table)
    {
         return table
         .Cast<System.Collections.DictionaryEntry>()
         .ToDictionary(kvp => (K)kvp.Key, kvp => (V)kvp.Value);
    }

	public static T GetOrAddComponent<T> (this GameObject go) where T : Component
	{
		return go.GetComponent<T>() != null ? go.GetComponent<T>() : go.AddComponent<T>();
	}

	public static T GetOrAddComponent<T> (this Component component) where T : Component
	{
		// Delegates to the GameObject overload through the component's owner.
		return component.gameObject.GetOrAddComponent<T>();
	}
}
