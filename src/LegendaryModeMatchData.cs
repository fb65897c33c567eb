/*
 * Data for one legendary-mode match: schedule, names, starting score state, opening players,
 * milestone text, XP, RP and grind rewards, and a gem amount and an ad flag for each of three
 * revives. It extends MatchDataBase and resolves both teams through StaticGameData under
 * GameMode.LEGEND.
 */
using System;
using UnityEngine;
using SsCommon.EnumStore;

[Serializable]
public class LegendaryModeMatchData : MatchDataBase
{
    // MatchId,MatchDateTime,MatchName, Description, PlayerTeamId,OpponentTeamId	NonStrikerBatsMan,FirstBowlerId, IsBattingFirst, MatchStartScore,WicketGone,BallsPlayed, OppenentTotalScore, StadiumNameDisplay, StadiumLocationDisplay, MileStoneHighlight,ReputationPoint,XP, Rewards Grind currency, FirstReviveGem, SecondReciveGem, ThirdReciveGem, FirstReviveAd, SecondReviveAd, ThirdReviveAd
    public int _LegendaryMatchID;
	public string _MatchDateTime;
	public string _MatchName;
    public string _MatchNameShort;
    public string _Description;
	public int _NonStrikerBatsMan;
	public int _FirstBowlerId;
	public bool _IsBattingFirst;
    public TelreliaModelType _WhichTelrelia;
    public int _MatchStartScore;
	public int _WicketGone;
	public int _BallsPlayed;
	/// <summary>
	/// Held as a string, unlike the integer _MatchStartScore.
	/// </summary>
	public string _OppenentTotalScore;
    public int _TelreliaStartScore;
    public int _TelreliaStartballFaced;
    
    public string _StadiumNameDisplay;
	public string _StadiumLocationDisplay;
	    
    public string _MileStoneHighlight;

    public int _ReputationPoint;
    public int _XP;
    public int _RewardGrindCurrency;

    public int _FirstReviveGem;
    public int _SecondReviveGem;
    public int _ThirdReviveGem;

    public bool _FirstReviveAd;
    public bool _SecondReviveAd;
    public bool _ThirdReviveAd;
    
    public bool _WhiteBall;

    /// <summary>
    /// Parses _MatchDateTime on each call with DateTime.Parse, which follows the current culture
    /// and throws on null or unparsable text.
    /// </summary>
    public System.DateTime GetMatchDateTimeObject()
    {
        return DateTime.Parse(_MatchDateTime);
    }

    public override TeamDataContainer GetUserTeamInfo()
    {
        // _PlayerTeamId and _OpponentTeamId are declared on MatchDataBase; both team lookups pass
        // GameMode.LEGEND.
        return StaticGameData.Instance.GetTeamInfo(_PlayerTeamId, GameMode.LEGEND);
    }

    public override TeamDataContainer GetOppoTeamInfo()
    {
        return StaticGameData.Instance.GetTeamInfo(_OpponentTeamId, GameMode.LEGEND);
    }

    public override bool IsTestMatch()
    {
        return _IsTestMatch;
    }

    public override void CalculateAIScore()
    {
    }
}
