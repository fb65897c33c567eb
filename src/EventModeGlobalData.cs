/*
 * Event-mode settings: dashboard and home-tile limits, tile scroll timing, card and AI ids, the
 * unlock level, FTUE card rewards, AI score advantage bounds, and trophies gained for fours and
 * sixes or lost per wicket.
 */
using System;

[Serializable]
public class EventModeGlobalData
{
    public int _EventDashBoard_MaxOnGoingEvents;
    public int _EventDashBoard_MaxFutureEvents;
    public int _EventDashBoard_MaxPastEvents;

    public int _HomeScreen_MaxEventTiles;
    public int _TelreliaCardId;
    public int _TelreliaAIID;
    public int _HomeScreen_EventTileScreenScrollTiming;

    public int _EventModeUnlockLevenNo;

    public int[] _FTUE_CricketerCardReward;    
    public int _AIScoreMinAdvantage;
    public int _AIScoreMaxAdvantage;

    public int _TrophyCntOnRunFour;
    public int _TrophyCntOnRunSix;
    public int _TrophyDiductionOnWicketLost;
}
