/*
 * Runs a two-frame cheering loop on two crowd materials for as long as the component stays
 * enabled. OnEnable starts the coroutine, and OnDisable clears the flag that keeps its loop going.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CrowdAnimationController : MonoBehaviour {

    public Material CrowdMat1;
    public Material CrowdMat2;

    bool mIsAnimationStart;
    /// <summary>
    /// Picks which pair of frames the next tick shows. It is reset to true on every enable.
    /// </summary>
    bool mIsChearUp;

    private void OnEnable()
    {
        mIsAnimationStart = true;
        mIsChearUp = true;
        StartCoroutine(StartCrowdAnim());
    }

    private void OnDisable()
    {
        mIsAnimationStart = false;
    }

    IEnumerator StartCrowdAnim()
    {
        while(mIsAnimationStart)
        {
            // The offsets step by a quarter along V: the first material alternates between 0 and
            // 0.25, and the second between 0.5 and 0.75.
            yield return new WaitForSeconds(0.4f);
            if(mIsChearUp)
            {
                CrowdMat1.SetTextureOffset("_MainTex", new Vector2(0, 0));
                CrowdMat2.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
                mIsChearUp = false;
            }
            else
            {
                CrowdMat1.SetTextureOffset("_MainTex", new Vector2(0, 0.25f));
                CrowdMat2.SetTextureOffset("_MainTex", new Vector2(0, 0.75f));
                mIsChearUp = true;
            }
            yield return null;
        }
       
    }
}
