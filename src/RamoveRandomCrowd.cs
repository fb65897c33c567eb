using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Marked ExecuteInEditMode, but the crowd is only thinned in play mode, so the scene's active flags
/// in the editor stay as they are.
/// </summary>
[ExecuteInEditMode()]
// Class Description
// Ramove Random Crowd
public class RamoveRandomCrowd : MonoBehaviour {

    // Use this for initialization
    void Start ()
    {
        if (!Application.isPlaying)
            return;

        // Only children already active are counted, so crowd members hidden beforehand stay
        // hidden.
        List<Transform> tTransformList = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
                tTransformList.Add(transform.GetChild(i));
        }

        // Every other active child is hidden. Example: with 5 active children, those at indices 0,
        // 2 and 4 are turned off.
        for (int i = 0; i < tTransformList.Count; i++)
        {
            if (i % 2 == 0)
                tTransformList[i].gameObject.SetActive(false);
            else
                tTransformList[i].gameObject.SetActive(true);
        }
    }
}
//END
