/*
 * Keeps a stack of inactive copies of _PoolPrefab parented under rootObject, or under this
 * object's transform when none is set, and fills it with _InitialCount copies in Start.
 * NextAvailabeObject pops one and can activate it, creating count new copies first when the stack
 * is low; ReturnToPool deactivates an object and pushes it back.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

public class ObjectPooler : MonoBehaviour
{
    public GameObject _PoolPrefab;
    [Tooltip("if this is not provided then it will get the transfom on which the script is attached to.")]
    public Transform rootObject;
    public int _InitialCount = 5;

    public Stack<GameObject> availableGOStack = new Stack<GameObject>();
    void Start()
    {
        if(!rootObject)
        {
            rootObject = transform;
        }

        PopulatePool (_InitialCount);
    }

    private void PopulatePool(int amount)
    {
        for (int i = 0; i < amount; i++) 
        {
            GameObject go = Instantiate(_PoolPrefab) as GameObject;
            AddObjectToPool(go);
        }
    }

    private void AddObjectToPool(GameObject go)
    {
        go.SetActive (false);
        availableGOStack.Push (go);
        go.transform.SetParent (rootObject.transform, false);
    }

    public GameObject NextAvailabeObject(bool autoActive, int count=1)
    {
        GameObject go = null;
        // With one or zero objects left, the pool grows by count before popping, so a stack
        // holding exactly one still creates new copies.
        if (availableGOStack.Count > 1)
        {
            go = availableGOStack.Pop ();
        } 
        else
        {
            PopulatePool (count);
            go = availableGOStack.Pop();
        }
        if (autoActive)
        {
            go.SetActive (true);
        }
        return go;
    }

    public void ReturnToPool(GameObject go)
    {
        AddObjectToPool (go);
    }
}
