/*
 * While enabled, counts down whole seconds from timerValue in timerText. At zero it marks the
 * VRManager singleton as timed out and the multiplayer game as over. GameOver raises the static
 * finish event with the singleton's owner name and timeout flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WaitingTimer : MonoBehaviour
{
    public delegate void OnWatingFinished(string name, bool isFinished, bool isTimeOut);

    public static event OnWatingFinished onWatingFinished;

    public int timerValue;
    int tvalue;

    public Text timerText;

    bool mIsUpdateTimer = true;

    // Fuctions
    void OnEnable()
    {
        mIsUpdateTimer = true;
        // The coroutine waits a second before it first reads tvalue, so tvalue is set on the next
        // line before any tick. For example, timerValue 5 shows 5, then 4 one second later, and
        // the flags are set when 0 appears.
        StartCoroutine(CountDownTimer());
        tvalue = timerValue;
        timerText.text = "" + timerValue;
    }

    void OnDisable()
    {
        mIsUpdateTimer = false;
    }

    public void GameOver()
    {
        if (onWatingFinished != null)
        {
            Debug.LogError("1");
            onWatingFinished(VRManager.pVRManagerInstance.whoAmIBelongTo, true, VRManager.pVRManagerInstance.isTimeOut);
        }
    }
    IEnumerator CountDownTimer()
    {
        while (mIsUpdateTimer)
        {
            yield return new WaitForSeconds(1);
            tvalue--;
            timerText.text = "" + tvalue;
            if (tvalue == 0)
            {
                VRManager.pVRManagerInstance.isTimeOut = true;
                VRManager.pVRManagerInstance.multiplayerGameOver = true;
                mIsUpdateTimer = false;
            }
        }
    }
}
