/*
 * Serializable record of a user's season progress: the season and milestone-reward end times
 * stored as strings, the season id, the chosen team, and running totals. InitWithDefaultValue
 * resets every field.
 */
using System;
using UnityEngine;

[Serializable]
public class SeasonModePBData
{
    public string _UserSeasonEndDateTime;
    public string _MilestoneRewardEndDateTime;
    public string _CurrentSeasonID;
    public int _CurrentUserTeamID;

    public int _LastUnlockMacthIndex;
    public int _TotalMatchPlayCount;
    public int _TotalEarnedGrindCurrency;
    public int _TotalEarnedPremiumCurrency;
    public int _TotalTourParticipationCount;
    public int _TotalTourWinCount;
    public int _TotalTourMacthWinCount;
    public int _TotalEarnedXP;
    public int _TotalSixes;
    public int _TotalFours;
    public int _TotalRuns;
    public void InitWithDefaultValue()
    {
        // The end times reset to null, not to an empty string, while the season id resets to
        // empty. The team id becomes -1 and every counter returns to zero.
        _UserSeasonEndDateTime=null;
        _MilestoneRewardEndDateTime=null;
        _CurrentSeasonID = string.Empty;
        _CurrentUserTeamID = -1;
        _LastUnlockMacthIndex = 0;
        _TotalMatchPlayCount = 0;
        _TotalEarnedGrindCurrency = 0;
        _TotalEarnedPremiumCurrency = 0;
        _TotalTourParticipationCount = 0;
        _TotalTourWinCount = 0;
        _TotalTourMacthWinCount = 0;
        _TotalEarnedXP = 0;
        _TotalSixes = 0;
        _TotalFours = 0;
        _TotalRuns = 0;
    }
}
