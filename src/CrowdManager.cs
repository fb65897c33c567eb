/*
 * Drives the crowd Animator by triggers. Keys A and B fire the four and six reactions, and
 * crowdLoopComplete counts calls, firing crowdBackToIdle on every second call (maxCrowdLoopCount)
 * before restarting the count.
 */
using UnityEngine;

public class CrowdManager : MonoBehaviour 
{
    Animator crowdAnim;

    byte crowdReactionLoopCount = 0;
    byte maxCrowdLoopCount = 2;

    private void Start()
    {
        crowdAnim = GetComponent<Animator>();
    }
    void Update () 
	{
        if (Input.GetKeyDown(KeyCode.A))
            crowdAnim.SetTrigger("crowdFourActive");
        else if (Input.GetKeyDown(KeyCode.B))
            crowdAnim.SetTrigger("crowdSixActive");
    }

    public void crowdLoopComplete()
    {
        crowdReactionLoopCount++;
        if (crowdReactionLoopCount >= maxCrowdLoopCount)
        {
            crowdReactionLoopCount = 0;
            crowdAnim.SetTrigger("crowdBackToIdle");
        }
    }

}
