/*
 * Instantiates _PreloadAmount copies of _Prefab on Start and keeps them in a list. AddAmount
 * creates the list on first use, sized to that request, and appends on later calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
	
	public GameObject _Prefab;
	public int _PreloadAmount = 5;
	List<GameObject> mPooledObjects;
	
	// Use this for initialization
	void Start ()
	{
		AddAmount(_PreloadAmount);	
	}

	void AddAmount(int amount)
	{
		if (null == mPooledObjects)
			mPooledObjects = new List<GameObject>(amount);

		for (int i = 0; i < amount; ++i)
		{
			GameObject temp = GameObject.Instantiate(_Prefab);
			mPooledObjects.Add(temp);

		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
