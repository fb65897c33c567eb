using UnityEngine;
using System.Collections.Generic;

public class BattingTimingDisplay : MonoBehaviour
{
    #region

    /// <summary>
    /// Timing labels the switch below accepts, each with an index; this method never reads the
    /// dictionary itself.
    /// </summary>
    private static Dictionary<string, int> TimingTypes = new Dictionary<string, int>
        {
            {"MISSED",0},
            {"VERY_EARLY",1},
            {"EARLY",2},
            {"GOOD",3},
            {"LATE",4},
            {"VERY_LATE",5},
            {"PERFECT",6},            
        };

    #endregion
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Maps a timing label to one of five feedback animations; both "very" labels share the plain
    /// EARLY or LATE animation, and unknown labels do nothing.
    /// </summary>
    public void shotsAnimationSystem(string lastPlayedShotTiming) 
    {
        // Needs a DecisionScript on this same GameObject; each case fetches it anew with
        // GetComponent.
        switch (lastPlayedShotTiming)
        {
           
            case "VERY_EARLY":
                GetComponent<DecisionScript>().SetAnimation(DecisionScript.Decisions.EARLY);
                break;
            case "EARLY":
                GetComponent<DecisionScript>().SetAnimation(DecisionScript.Decisions.EARLY);
                break;
            case "GOOD":
                GetComponent<DecisionScript>().SetAnimation(DecisionScript.Decisions.GOOD);
                break;
            case "LATE":
                GetComponent<DecisionScript>().SetAnimation(DecisionScript.Decisions.LATE);
                break;
            case "VERY_LATE":
                GetComponent<DecisionScript>().SetAnimation(DecisionScript.Decisions.LATE);
                break;
            case "MISSED":
                GetComponent<DecisionScript>().SetAnimation(DecisionScript.Decisions.MISSED);
                break;
            case "PERFECT":
                GetComponent<DecisionScript>().SetAnimation(DecisionScript.Decisions.PERFECT);
                break;
            default:
                break;
        }
    }
}
