/*
 * Asset holding one FTUE event's name and id, its stadium, team, over limit and image URLs, and
 * its base match rewards with multipliers; it is created from the asset menu entry.
 */
using UnityEngine;

/// <summary>
/// This scriptable object is required to define match specific ftue data.
/// </summary>
[CreateAssetMenu(fileName = "EventSpecificFTUEData", menuName = "EventSpecificFTUE")]
public class EventSpecificFTUE : ScriptableObject
{
    /// <summary>
    /// Base trophy, premium, grind and XP amounts, plus separate trophy and currency multipliers.
    /// </summary>
    [System.Serializable]
    public struct MatchReward
    {
        public int _BaseTrophy;
        public int _BasePremium;
        public int _BaseGrind;
        public int _BaseXP;

        public int _TrophyMultipler;
        public int _CurrencyMultipler;
    }

    [System.Serializable]
    public struct EventDetail
    {
        public string _StadiumName;
        public int _TeamId;
        public int _OverLimits;
        public string _DisplayUrl;
        public string _BadgeUrl;
    }

    public string _FTUE_EventName;
    public string _FTUE_EventId;
    public EventDetail _FTUE_Event_Detail_Data;
    public MatchReward _FTUE_Match_Reward_Data;
}
