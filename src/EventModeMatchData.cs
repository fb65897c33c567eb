using UnityEngine;

/// <summary>
/// An event match: the player's chosen cards against the event's team, at its stadium, over its
/// overs, chasing the AI's score.
/// </summary>
public class EventModeMatchData : MatchDataBase
{
    /// <summary>
    /// The saved prefs key of the match being played, kept until its result so that a match left in
    /// the middle goes on with the same teams and target.
    /// </summary>
    public const string KEY_SAVED_MATCH = "KEY_EVENT_MODE_SAVED_MATCH";

    public string _EventId;

    /// <summary>
    /// The AI bats first at a run rate of the win streak's row of the AI score table, raised by its
    /// advantage (a percentage of that score); the chase needs one run more.
    /// </summary>
    public override void CalculateAIScore()
    {
        UserProfileDataContainer.EventProgressionData lProgression = new UserProfileDataContainer.EventProgressionData();
        ProfileManager.Instance.GetParticipatedEventInfo(_EventId, ref lProgression);
        AIScoreCalculationData lRunRate = StaticGameData.Instance.GetAIScoreCalData(lProgression._WinStreakCnt);
        EventModeGlobalData lGlobal = StaticGameData.Instance.pEventModeGlobalData;
        float lAIScore = Random.Range(lRunRate._MinRR, lRunRate._MaxRR) * _BallsToPlay / 6f;
        lAIScore *= 1f + Random.Range(lGlobal._AIScoreMinAdvantage, lGlobal._AIScoreMaxAdvantage) / 100f;
        _TargetScore = Mathf.RoundToInt(lAIScore) + 1;
    }

    /// <summary>
    /// The chosen cards, in the kit of the player's team of the event team table. Both teams are
    /// copies, so the shared table keeps its own players.
    /// </summary>
    public override TeamDataContainer GetUserTeamInfo()
    {
        if (mUserTeamContainer == null)
        {
            mUserTeamContainer = CopyTeam(_PlayerTeamId, true);
            mUserTeamContainer.SetCustomCricketerList(ProfileManager.Instance.pUserData.pEventModeUserTeam);
        }
        return mUserTeamContainer;
    }

    public override TeamDataContainer GetOppoTeamInfo()
    {
        if (mAITeamContainer == null)
        {
            mAITeamContainer = CopyTeam(_OpponentTeamId, false);
        }
        return mAITeamContainer;
    }

    public override bool IsTestMatch() { return false; }

    private static TeamDataContainer CopyTeam(int aTeamId, bool aIsUserTeam)
    {
        TeamDataContainer lTeam = JsonUtility.FromJson<TeamDataContainer>(JsonUtility.ToJson(StaticGameData.Instance.GetTeamInfo(aTeamId, GameMode.EVENT)));
        lTeam.SetUserTeamFlag(aIsUserTeam);
        lTeam._GameMode = GameMode.EVENT;
        return lTeam;
    }
}
