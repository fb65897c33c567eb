/*
 * Config and saved-progress classes for several game modes, most of them Unity-serialisable so
 * their fields can be filled from JSON or the inspector. Fixture and season settings keep lists
 * and colours as text and parse them only when a getter is called. SeasonModeData is the hub: it
 * lazily loads the player's season progress from saved prefs and compares the current local time
 * with configured and saved times to derive a season status and a milestone reward status. It
 * reports those statuses to registered callbacks through a coroutine started by
 * RequestForUserSeasonStatus. UpdateAfterMatchResult feeds each finished match back into that
 * progress and saves it, while the match data classes hand out team containers and the legendary
 * reputation class supplies a comparer for ordering by balls remaining.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utils; 

#region Fixtures  

[Serializable]
public class FixtureDetails
{
    /// <summary>
    /// The list fields below are kept as text and turned into int arrays by the matching Get
    /// methods, which call the converter again on every call rather than caching a result.
    /// </summary>
    public string RequiredStoreItemIdsForEntry;
    public string RequiredItemCountForEntryFirstTime;
    public string RequiredItemCountForEntryNextTime;

    public string RewardStoreItemIds;
    public string RewardItemCount;
    public string ReviveRequiredCurrencyCount;

    public int MinScore;
    public int MaxScore;
    public int OverCount;

    /// <summary>
    /// Colours are text lists read by ConvertStringToFloatArray: three channels on a 0–255 scale
    /// followed by alpha on a 0–100 scale.
    /// </summary>
    public string MainBGColor;
    public string GradiantBGColor;
    public string CornerColor;

    public int[] GetRequiredStoreItemIdsForEntry()
    {
        return GenericFunctionHolder.ConvertStringToIntArray(RequiredStoreItemIdsForEntry);
    }

    public int[] GetRequiredItemCountForEntryFirstTime()
    {
        return GenericFunctionHolder.ConvertStringToIntArray(RequiredItemCountForEntryFirstTime);
    }

    public int[] GetRequiredItemCountForEntryNextTime()
    {
        return GenericFunctionHolder.ConvertStringToIntArray(RequiredItemCountForEntryNextTime);
    }

    public int[] GetRewardStoreItemIds()
    {
        return GenericFunctionHolder.ConvertStringToIntArray(RewardStoreItemIds);
    }

    public int[] GetRewardItemCount()
    {
        return GenericFunctionHolder.ConvertStringToIntArray(RewardItemCount);
    }

    public int[] GetReviveRequiredCurrencyCount()
    {
        return GenericFunctionHolder.ConvertStringToIntArray(ReviveRequiredCurrencyCount);
    }

    public Color GetMainBGColor()
    {
        float[] fClrArray = GenericFunctionHolder.ConvertStringToFloatArray(MainBGColor);

        if(fClrArray != null)
        {
            // Alpha is value*2.55/255, which equals value/100, so 50 gives 0.5 and 100 gives 1;
            // RGB 255,128,0 gives about 1, 0.502, 0. The array needs at least four entries,
            // because fewer throw IndexOutOfRangeException instead of reaching the fallback.
            Color clrData = new Color(fClrArray[0] / 255f, fClrArray[1] / 255f, fClrArray[2] / 255f, fClrArray[3] * 2.55f / 255f);
            return clrData;
        }

        // Fallback used when the converter returns null; each colour getter has its own: black
        // here, yellow for the gradient and red for the corner.
        return Color.black;
    }

    public Color GetGradiantBGColor()
    {
        float[] fClrArray = GenericFunctionHolder.ConvertStringToFloatArray(GradiantBGColor);

        if(fClrArray != null)
        {
            Color clrData = new Color(fClrArray[0] / 255f, fClrArray[1] / 255f, fClrArray[2] / 255f, fClrArray[3] * 2.55f / 255f);
            return clrData;
        }

        return Color.yellow;
    }

    public Color GetCornerColor()
    {
        float[] fClrArray = GenericFunctionHolder.ConvertStringToFloatArray(CornerColor);

        if(fClrArray != null)
        {
            Color clrData = new Color(fClrArray[0] / 255f, fClrArray[1] / 255f, fClrArray[2] / 255f, fClrArray[3] * 2.55f / 255f);
            return clrData;
        }

        return Color.red;
    }  
}

#endregion

#region Season Mode

/// <summary>
/// A milestone is hit when a win happens while the player's saved unlock index equals
/// LastMatchIndex; DurationToClaimRewardInSec is then added to the current time to set when its
/// reward becomes claimable.
/// </summary>
[Serializable]
public class MilestoneDetail
{
    public int LastMatchIndex;
    public long DurationToClaimRewardInSec;

    public string RewardStoreItemIds;
    public string RewardItemCount;

    public int[] GetRewardStoreItemIds()
    {
        return GenericFunctionHolder.ConvertStringToIntArray(RewardStoreItemIds);
    }

    public int[] GetRewardItemCount()
    {
        return GenericFunctionHolder.ConvertStringToIntArray(RewardItemCount);
    } 
}

[Serializable]
public class SeasonModeData
{
    /// <summary>
    /// Compared ordinally with the saved _CurrentSeasonID to decide whether the player has entered
    /// this season.
    /// </summary>
    public string SeasonId;
    public string SeasonName;

    /// <summary>
    /// Parsed with DateTime.TryParse; text without a zone marker is treated as UTC and converted to
    /// local time before any comparison.
    /// </summary>
    public string ParticipationStartDateTime;//For first season
    public string ParticipationEndDateTime;//For first season

    /// <summary>
    /// Added to the current time by GetEndDateTimeToSaveInServer for a season end, so 604800 gives
    /// an end seven days from now.
    /// </summary>
    public long SeasonDurationInSeconds;

    public string ParticipationStartDateTimeForNextSeason;

    public string RequiredStoreItemIdsForEntry;
    public string RequiredItemCountForEntry;
    public int RequiredLevelForEntry;

    public int ChangeTeamRemoveAtMatchIndex;
    public string RequiredStoreItemIdsForChangeTeam;
    public string RequiredItemCountForChangeTeam;

    public string TeamIds;

    public int MaxReviveForSingleCricketer;

    public List<MilestoneDetail> MilestoneDetails;
    /// <summary>
    /// FixtureDetails.Count is the number of bracket matches: once the saved unlock index reaches
    /// it, the status becomes eAllMatchesWon and UpdateAfterMatchResult records a tour win.
    /// </summary>
    public List<FixtureDetails> FixtureDetails;

    /// <summary>
    /// Cached results of the two Update methods; both start at eNone, the enums' zero value, which
    /// makes the first status request recompute them.
    /// </summary>
    private UserSeasonStatus mUserCurrentSeasonStatus;
    private UserMileStoneRewardStatus mUserCurrentMileStoneRewardStatus;

    /// <summary>
    /// Lazily filled caches; the getters return the same instance each time, so callers that modify
    /// it change shared state.
    /// </summary>
    private SeasonModePBData mSeasonModePbData;
    private SeasonModeReviveData mSeasonModeReviveData;

    private bool mFileStatusLocally;

    public enum UserSeasonStatus
    { 
        eNone,
        eNoSeasonRunning,
        eWaitingForSeasonStart,//NotStarted>>Season Ki Timing aa gai hai.
        eNotEnterYet,//>>Season Participation Ki Timing aa gai hai
        ePlayingSeasonMode,//>>Season Mode Ka Bracket is running
        eEntryTimeFinished,//>>Season End>> user Hai season mode mein
        eSeasonFinished,//>> Season End>> User Nahin Hai season mode mein
        /// <summary>
        /// Set while the user's season end time is still ahead but the unlock index has reached the
        /// fixture count.
        /// </summary>
        eAllMatchesWon
    }

    public enum UserMileStoneRewardStatus
    { 
        eNone,
        eNoRewardInProgress,
        eWaitingForReward,
        eRewardIsReady
    }

    public enum StatusFor
    { 
        eSeasonRelated,
        eMileStoneRewardRelated
    }

    public UnityEngine.Events.UnityAction<StatusFor> OnHandleTimerStatusUpdate;
    /// <summary>
    /// Invoked by ReadyForResponse with the cached status; the Register and UnRegister methods
    /// below add and remove handlers and ignore nulls.
    /// </summary>
    public UnityEngine.Events.UnityAction<UserSeasonStatus> OnHandleSeasonStatusResponse;
    public UnityEngine.Events.UnityAction<UserMileStoneRewardStatus> OnHandleRewardStatusResponse;

    /// <summary>
    /// Delegate combination allows duplicates: registering the same handler twice makes it fire
    /// twice until it is unregistered twice.
    /// </summary>
    public void RegisterTimerStatusUpdate(UnityEngine.Events.UnityAction<StatusFor> aCallBack)
    {
        if (aCallBack != null)
            OnHandleTimerStatusUpdate += aCallBack;
    }

    public void UnRegisterTimerStatusUpdate(UnityEngine.Events.UnityAction<StatusFor> aCallBack)
    {
        if (aCallBack != null)
            OnHandleTimerStatusUpdate -= aCallBack;
    }

    public void RegisterSeasonStatusResponse(UnityEngine.Events.UnityAction<UserSeasonStatus> aCallBack)
    {
        if(aCallBack != null)
            OnHandleSeasonStatusResponse += aCallBack;
    }

    public void UnRegisterSeasonStatusResponse(UnityEngine.Events.UnityAction<UserSeasonStatus> aCallBack)
    {
        if(aCallBack != null)
            OnHandleSeasonStatusResponse -= aCallBack;
    }

    public void RegisterRewardStatusResponse(UnityEngine.Events.UnityAction<UserMileStoneRewardStatus> aCallBack)
    {
        if(aCallBack != null)
            OnHandleRewardStatusResponse += aCallBack;
    }

    public void UnRegisterRewardStatusResponse(UnityEngine.Events.UnityAction<UserMileStoneRewardStatus> aCallBack)
    {
        if(aCallBack != null)
            OnHandleRewardStatusResponse -= aCallBack;
    }

    public int[] GetRequiredStoreItemIdsForEntry()
    {
        return GenericFunctionHolder.ConvertStringToIntArray(RequiredStoreItemIdsForEntry);
    }

    public int[] GetRequiredItemCountForEntry()
    {
        return GenericFunctionHolder.ConvertStringToIntArray(RequiredItemCountForEntry);
    }

    public int[] GetRequiredStoreItemIdsForChangeTeam()
    {
        return GenericFunctionHolder.ConvertStringToIntArray(RequiredStoreItemIdsForChangeTeam);
    }

    public int[] GetRequiredItemCountForChangeTeam()
    {
        return GenericFunctionHolder.ConvertStringToIntArray(RequiredItemCountForChangeTeam);
    }

    public int[] GetTeamIds()
    {
        return GenericFunctionHolder.ConvertStringToIntArray(TeamIds);
    }

    public void InitSeasonTimer()
    {
    }

    public void SetFileStatusLocally(bool aStatus)
    {
        mFileStatusLocally = aStatus;
    }

    public bool GetFileStatusLocally()
    {
        return mFileStatusLocally;
    }    

    /// <summary>
    /// An unparsable start time gives eNoSeasonRunning and a start still ahead gives
    /// eWaitingForSeasonStart. If the saved season id differs from SeasonId, the result is
    /// eNotEnterYet before ParticipationEndDateTime and eEntryTimeFinished after it. If the ids
    /// match, the user's saved end time decides: before it, eAllMatchesWon when the unlock index is
    /// at or past the fixture count and ePlayingSeasonMode otherwise; at or after it,
    /// eSeasonFinished.
    /// </summary>
    public void UpdateUserSeasonStatus()
    {
        int iStatus = 0;

        // DateTime.Now is local time, matching the local values returned by
        // ConvertUtcTimeStringToLocalDateTime, so each comparison is like for like.
        DateTime currentDateTime = DateTime.Now;
        DateTime? startDateTime = ConvertUtcTimeStringToLocalDateTime(ParticipationStartDateTime);

        if(startDateTime.HasValue)
        {
            // DateTime.Compare is negative when the first argument is earlier, so below zero means
            // the moment has not arrived; equal times fall into the else branch.
            iStatus = DateTime.Compare(currentDateTime, startDateTime.Value);
            if(iStatus < 0)
            {
                mUserCurrentSeasonStatus = UserSeasonStatus.eWaitingForSeasonStart;
                string fShowMsg = SeasonId + StatusFor.eSeasonRelated.ToString();
            }
            else
            {
                // Loads the saved progress on first use; its season id tells whether the player
                // joined this season.
                string fCurrSeasonId = GetSeasonModePbData()._CurrentSeasonID;
                if(string.CompareOrdinal(fCurrSeasonId, SeasonId) != 0)
                {
                    DateTime endDateTime = ConvertUtcTimeStringToLocalDateTime(ParticipationEndDateTime).Value;
                    iStatus = DateTime.Compare(currentDateTime, endDateTime);

                    if(iStatus < 0)
                    {
                        mUserCurrentSeasonStatus = UserSeasonStatus.eNotEnterYet;
                        string fShowMsg = SeasonId + StatusFor.eSeasonRelated.ToString();
                    }
                    else
                    {
                        mUserCurrentSeasonStatus = UserSeasonStatus.eEntryTimeFinished;

                        DateTime? startDateTimeForNextSeason = ConvertUtcTimeStringToLocalDateTime(ParticipationStartDateTimeForNextSeason);

                        if(startDateTimeForNextSeason.HasValue)
                        {
                            iStatus = DateTime.Compare(currentDateTime, startDateTimeForNextSeason.Value);
                            if(iStatus < 0)
                            {
                                string fShowMsg = SeasonId + StatusFor.eSeasonRelated.ToString();
                            }
                        }
                    }
                }
                else
                {
                    DateTime? endDateTime = ConvertUtcTimeStringToLocalDateTime(GetSeasonModePbData()._UserSeasonEndDateTime, true);//Already is stored in local Time
                    if(endDateTime.HasValue)
                    {
                        iStatus = DateTime.Compare(currentDateTime, endDateTime.Value);
                        if(iStatus < 0)
                        {
                            bool isFinished = false;
                            // With 5 fixtures an unlock index of 5 means every fixture is cleared,
                            // giving eAllMatchesWon, while 4 leaves one to play.
                            if(GetSeasonModePbData()._LastUnlockMacthIndex >= FixtureDetails.Count)
                                isFinished = true;

                            if(!isFinished)
                            {
                                mUserCurrentSeasonStatus = UserSeasonStatus.ePlayingSeasonMode;
                                string fShowMsg = SeasonId + StatusFor.eSeasonRelated.ToString();
                            }
                            else{
                                mUserCurrentSeasonStatus = UserSeasonStatus.eAllMatchesWon;
                                DateTime? startDateTimeForNextSeason = ConvertUtcTimeStringToLocalDateTime(ParticipationStartDateTimeForNextSeason);

                                if(startDateTimeForNextSeason.HasValue)
                                {
                                    iStatus = DateTime.Compare(currentDateTime, startDateTimeForNextSeason.Value);
                                    if(iStatus < 0)
                                    {
                                        string fShowMsg = SeasonId + StatusFor.eSeasonRelated.ToString();
                                    }
                                }
                            }
                        }
                        else
                        {
                            mUserCurrentSeasonStatus = UserSeasonStatus.eSeasonFinished;

                            DateTime? startDateTimeForNextSeason = ConvertUtcTimeStringToLocalDateTime(ParticipationStartDateTimeForNextSeason);
                            if(startDateTimeForNextSeason.HasValue)
                            {
                                iStatus = DateTime.Compare(currentDateTime, startDateTimeForNextSeason.Value);
                                if(iStatus < 0)
                                {
                                    string fShowMsg = SeasonId + StatusFor.eSeasonRelated.ToString();
                                }
                            }
                        }
                    }
                    else
                    {
                        // When the saved end time can't be parsed, the season status keeps its
                        // previous value, which may still be eNone.
                        Debug.LogError("Season End time is not set in PB server..");
                    }
                }
            }      
        }
        else
        {
            mUserCurrentSeasonStatus = UserSeasonStatus.eNoSeasonRunning;
        }
    }

    /// <summary>
    /// An empty or unparsable saved end time gives eNoRewardInProgress, a time still ahead gives
    /// eWaitingForReward, and a time reached or passed gives eRewardIsReady. UpdateAfterMatchResult
    /// writes that end time when a win lands on a milestone.
    /// </summary>
    public void UpdateUserMileStoneRewardStatus()
    {
        int iStatus = 0;
        DateTime currentDateTime = DateTime.Now;
        DateTime? endDate = ConvertUtcTimeStringToLocalDateTime(GetSeasonModePbData()._MilestoneRewardEndDateTime, true);
        
        if(endDate.HasValue)
        {
            iStatus = DateTime.Compare(currentDateTime, endDate.Value);
            if(iStatus < 0)
            {
                mUserCurrentMileStoneRewardStatus = UserMileStoneRewardStatus.eWaitingForReward;
                string fShowMsg = SeasonId + StatusFor.eMileStoneRewardRelated.ToString();
            }
            else
            {
                mUserCurrentMileStoneRewardStatus = UserMileStoneRewardStatus.eRewardIsReady;
            }
        }
        else
        {
            mUserCurrentMileStoneRewardStatus = UserMileStoneRewardStatus.eNoRewardInProgress;
        }
    }

    public void RequestForUserSeasonStatus(StatusFor aStatusFor)
    {
        // The coroutine runs on StaticGameData's behaviour; Unity runs it at once up to its first
        // yield, so when the statuses are already known the callbacks fire before this call
        // returns, otherwise one frame later.
        StaticGameData.Instance.StartCoroutine(WaitAndUpdateSeasonStatus(aStatusFor));
    }

    IEnumerator WaitAndUpdateSeasonStatus(StatusFor aStatusFor)
    {
        // Either status still at eNone means no update has run, so both are recomputed after a
        // one-frame wait. Once set, cached statuses are reported without checking the clock again;
        // callers wanting fresh values must call the Update methods first.
        if(mUserCurrentSeasonStatus == UserSeasonStatus.eNone || mUserCurrentMileStoneRewardStatus == UserMileStoneRewardStatus.eNone)
        {
            yield return null;
            UpdateUserSeasonStatus();
            UpdateUserMileStoneRewardStatus();
            ReadyForResponse(aStatusFor);
        }
        else
        {
            ReadyForResponse(aStatusFor);
        }
    }

    public void ReadyForResponse(StatusFor aStatusFor)
    {
        // Only the callback matching aStatusFor is invoked; with none registered nothing happens.
        switch(aStatusFor)
        {
            case StatusFor.eSeasonRelated:
                if(OnHandleSeasonStatusResponse != null)
                    OnHandleSeasonStatusResponse(mUserCurrentSeasonStatus);
                break;
            case StatusFor.eMileStoneRewardRelated:
                if(OnHandleRewardStatusResponse != null)
                    OnHandleRewardStatusResponse(mUserCurrentMileStoneRewardStatus);
                break;
        }
    }

    public UserSeasonStatus GetUserCurrentSeasonStatus()
    {
        return mUserCurrentSeasonStatus;
    }

    public UserMileStoneRewardStatus GetUserCurrentMileStoneStatus()
    {
        return mUserCurrentMileStoneRewardStatus;
    }

    public string GetSeasonDisplayTimer(StatusFor aStatusFor)
    { 
        string fTime = string.Empty;

        return fTime;
    }

    DateTime? ConvertUtcTimeStringToLocalDateTime(string aStr, bool aIsAlreadyLocalTime = false)
    {
        DateTime parsedDateTime;
        // DateTime.TryParse uses the current culture, and null, empty or unparsable text returns
        // null. Text with no zone marker parses with Unspecified kind, which ToLocalTime treats as
        // UTC, so 10:00 becomes 15:30 on a device at UTC+5:30; text with a Z or offset already
        // parses as Local and ToLocalTime leaves it unchanged.
        if(DateTime.TryParse(aStr, out parsedDateTime))
        {
            if(aIsAlreadyLocalTime)
                return parsedDateTime;

            return parsedDateTime.ToLocalTime();
        }
        return null;
    }

    /// <summary>
    /// Both branches add seconds to the present local time, so a milestone duration of 3600 gives
    /// an hour from now. aMileStoneIndex must be a valid MilestoneDetails index or the list indexer
    /// throws ArgumentOutOfRangeException; null comes back only for a StatusFor value outside the
    /// two cases.
    /// </summary>
    public DateTime? GetEndDateTimeToSaveInServer(StatusFor aTimerFor, int aMileStoneIndex = 0)
    {
        // DateTime.Now already has Local kind, so ToLocalTime returns the same value.
        DateTime currentDateTime = DateTime.Now.ToLocalTime();
        DateTime? endDateTime = null;
        switch(aTimerFor)
        {
            case StatusFor.eSeasonRelated:
            {
                endDateTime = currentDateTime.AddSeconds(SeasonDurationInSeconds);
            }break;
            case StatusFor.eMileStoneRewardRelated:
            {
                endDateTime = currentDateTime.AddSeconds(MilestoneDetails[aMileStoneIndex].DurationToClaimRewardInSec);
            }break;
        }
        return endDateTime;
    }

    /// <summary>
    /// Loaded lazily from the saved prefs. With no stored JSON, a default-initialised instance is
    /// created and cached.
    /// </summary>
    public SeasonModePBData GetSeasonModePbData()
    {
        if(mSeasonModePbData == null)
        {
            string fValue = PlayerPrefsPlus.GetString("KEY_SEASON_MODE_PB_DATA", string.Empty);
            if(!string.IsNullOrEmpty(fValue))
            {
                // The stored text is trimmed of surrounding whitespace before JsonUtility parses
                // it.
                mSeasonModePbData = JsonUtility.FromJson<SeasonModePBData>(fValue.Trim());
            }
            else
            {
                mSeasonModePbData = new SeasonModePBData();
                mSeasonModePbData.InitWithDefaultValue();
            }
        }
        return mSeasonModePbData;
    }

    /// <summary>
    /// Kept in the saved prefs, then the cache is replaced, so the next start reads the same data.
    /// </summary>
    public void SaveSeasonModePbData(SeasonModePBData aSeasonModePBData)
    {
        string fJson = JsonUtility.ToJson(aSeasonModePBData); 
        PlayerPrefsPlus.SetString("KEY_SEASON_MODE_PB_DATA", fJson);
        // The cache now refers to the caller's object, so later changes to that object are seen
        // through GetSeasonModePbData even before the next save.
        mSeasonModePbData = aSeasonModePBData;
    }

    public void DeleteSeasonModePbData()
    {
    }

    /// <summary>
    /// Same lazy load-or-default pattern as GetSeasonModePbData, but the JSON is read from
    /// OfflineModeProfileData instead of the prefs key, and SaveSeasonModeReviveData writes it back
    /// there.
    /// </summary>
    public SeasonModeReviveData GetSeasonModeReviveData()
    {
        if(mSeasonModeReviveData == null)
        {
            string fValue = OfflineModeProfileData.Instance.GetSeasonModeReviveData();
            if(!string.IsNullOrEmpty(fValue))
            {
                mSeasonModeReviveData = JsonUtility.FromJson<SeasonModeReviveData>(fValue.Trim());
            }
            else
            {
                mSeasonModeReviveData = new SeasonModeReviveData();
                mSeasonModeReviveData.InitWithDefaultValue();
            }
        }
        return mSeasonModeReviveData;
    }

    public void SaveSeasonModeReviveData(SeasonModeReviveData aSeasonModeReviveData)
    {
        string fJson = JsonUtility.ToJson(aSeasonModeReviveData);
        OfflineModeProfileData.Instance.SetSeasonModeReviveData(fJson);
        mSeasonModeReviveData = aSeasonModeReviveData;
    }

    /// <summary>
    /// Runs, fours and sixes are added to the season totals for every match, won or lost; a win
    /// also moves the bracket or milestone state forward, and each of the three paths saves the
    /// progress.
    /// </summary>
    public void UpdateAfterMatchResult(bool aIsMatchWon, ScoreCard aScoreCard)
    {
        SeasonModePBData fSeasonModePBData = GetSeasonModePbData();
        BatsMan[] fBatsManArray = aScoreCard.pBattingLineup._ListBatsMan;

        int fCurFoursCount = 0;
        int fCurSixesCount = 0;
        int fCurRuns = 0;

        // Fours and sixes are summed over every batsman in the lineup, while runs are taken from
        // the scorecard's team score.
        for(int c = 0; c < fBatsManArray.Length; ++c)
        {
            fCurFoursCount += fBatsManArray[c].Fours;
            fCurSixesCount += fBatsManArray[c].Sixs;
        }
        fCurRuns = aScoreCard.pScore.Run;

        fSeasonModePBData._TotalRuns = fSeasonModePBData._TotalRuns + fCurRuns;
        fSeasonModePBData._TotalFours = fSeasonModePBData._TotalFours + fCurFoursCount;
        fSeasonModePBData._TotalSixes = fSeasonModePBData._TotalSixes + fCurSixesCount;

        if(aIsMatchWon)
        {
            fSeasonModePBData._TotalTourMacthWinCount = fSeasonModePBData._TotalTourMacthWinCount + 1;
            // Keeps the play count from falling below the win count: with 3 plays recorded, a
            // fourth win raises it to 4.
            if(fSeasonModePBData._TotalMatchPlayCount < fSeasonModePBData._TotalTourMacthWinCount)
                fSeasonModePBData._TotalMatchPlayCount = fSeasonModePBData._TotalTourMacthWinCount;

            bool isMileStone = false;
            int fIndexToShowPopUp = 0;
            int fCount = MilestoneDetails.Count;
            int fLastUnlockMatchIndex = GetSeasonModePbData()._LastUnlockMacthIndex;

            // The first milestone whose LastMatchIndex equals the current unlock index is chosen;
            // with milestones at 2 and 5 and the index at 2, milestone 0 is selected.
            for(int c = 0; c < fCount; ++c)
            {
                if(fLastUnlockMatchIndex == MilestoneDetails[c].LastMatchIndex)
                {
                    isMileStone = true;
                    fIndexToShowPopUp = c;
                    break;
                }
            }

            // The fixture reward is queued only while the index lies inside the fixture list, so
            // the indexer is not reached once every fixture is cleared.
            if(fLastUnlockMatchIndex < FixtureDetails.Count)
                OfflineModeProfileData.Instance.SetRewardPendingStatus(FixtureDetails[fLastUnlockMatchIndex].RewardStoreItemIds,
                FixtureDetails[fLastUnlockMatchIndex].RewardItemCount, false, true);           

            if(isMileStone)
            {
                string fLastDateTimeStr = string.Empty;
                DateTime? fGetEndDateTime = GetEndDateTimeToSaveInServer(StatusFor.eMileStoneRewardRelated, fIndexToShowPopUp);
                if(fGetEndDateTime.HasValue)
                {
                    // Nullable ToString gives the DateTime's text in the current culture, which
                    // ConvertUtcTimeStringToLocalDateTime later parses with the already-local
                    // flag; an empty string is read back as eNoRewardInProgress.
                    fLastDateTimeStr = fGetEndDateTime.ToString();
                }

                fSeasonModePBData._MilestoneRewardEndDateTime = fLastDateTimeStr;
                SaveSeasonModePbData(fSeasonModePBData);
                OfflineModeProfileData.Instance.SetRewardPendingStatus(MilestoneDetails[fIndexToShowPopUp].RewardStoreItemIds,
                    MilestoneDetails[fIndexToShowPopUp].RewardItemCount, true, false);
                // Recomputes the cached reward status at once, so the next request reports the new
                // milestone state.
                UpdateUserMileStoneRewardStatus();
            }
            else
            {
                // With 5 fixtures, index 4 becomes 5, which equals the count, so one more tour win
                // is recorded; the unlock index advances only here.
                fSeasonModePBData._LastUnlockMacthIndex = fSeasonModePBData._LastUnlockMacthIndex + 1;
                if(fSeasonModePBData._LastUnlockMacthIndex >= FixtureDetails.Count)
                    fSeasonModePBData._TotalTourWinCount = fSeasonModePBData._TotalTourWinCount + 1;

                SaveSeasonModePbData(fSeasonModePBData);
            }
            // A win resets the loss count kept in OfflineModeProfileData and a loss adds one, so
            // it counts losses since the last win.
            OfflineModeProfileData.Instance.SetMatchLoseCount(0);
        }
        else
        {
            int fLoseCount = OfflineModeProfileData.Instance.GetMatchLoseCount() + 1;
            OfflineModeProfileData.Instance.SetMatchLoseCount(fLoseCount);
            // Saving on a loss stores the run, four and six totals added above.
            SaveSeasonModePbData(fSeasonModePBData);
        }
    }
}

#endregion

#region QuickMatch, QuickPlay & FiveBalls

/// <summary>
/// Read-only once built: values arrive through the public constructor or serialisation of the three
/// private fields, and the private parameterless constructor keeps other code from creating an
/// empty one.
/// </summary>
[Serializable]
public class QuickMatchBaseRewardData
{
    [SerializeField]
    private int  mNumOFOver;
    [SerializeField]
    private DifficultyType mDifficulty;
    [SerializeField]
    private int mRewardGrindCurrency;

    private QuickMatchBaseRewardData() { }

    public QuickMatchBaseRewardData(int aNumOFOver, DifficultyType aDifficulty, int aRewardGrindCurrency )
    {
        this.mNumOFOver = aNumOFOver;
        this.mDifficulty = aDifficulty;
        this.mRewardGrindCurrency = aRewardGrindCurrency;

    }

    public int pNumOFOver { get { return mNumOFOver; } }
    public DifficultyType pDifficulty { get { return mDifficulty; } }
    public int pRewardGrindCurrency { get { return mRewardGrindCurrency; } }
}

[Serializable]
public class RunRateMatchSummary
{
    public int RunRate;
    public string Adjective;
}

/// <summary>
/// Common match setup shared by the offline modes; the two protected containers give subclasses a
/// place to cache team lookups.
/// </summary>
public abstract class MatchDataBase
{
    public int _PlayerTeamId;
    public int _OpponentTeamId;

    public bool _IsTestMatch;
    public int _TargetScore;
    public int _BallsToPlay;
    public string _StadiumSceneName;
    public bool _IsHomeGround;
    public bool _IsNightMode;
    public int _OpponentWicketLost;
    public bool _IsNewMatch;

    protected TeamDataContainer mUserTeamContainer = null;
    protected TeamDataContainer mAITeamContainer = null;

    public abstract TeamDataContainer GetUserTeamInfo();
    public abstract TeamDataContainer GetOppoTeamInfo();
    public abstract bool IsTestMatch();
    public abstract void CalculateAIScore();
}

#region OfflineMatchData
public class OfflineMatchData : MatchDataBase
{
    public int _MatchIndexInFixture;

    public override void CalculateAIScore() { }

    public override TeamDataContainer GetUserTeamInfo()
    {
        // The team is fetched and flagged only on the first call; later calls return the same
        // container, so changing _PlayerTeamId afterwards does not affect it.
        if (mUserTeamContainer == null)
        {
            mUserTeamContainer = StaticGameData.Instance.GetTeamInfo(_PlayerTeamId, GameMode.OFFLINE);
            mUserTeamContainer.SetUserTeamFlag(true);
            mUserTeamContainer._GameMode = GameMode.OFFLINE;
        }
        return mUserTeamContainer;
    }

    public override TeamDataContainer GetOppoTeamInfo()
    {
        if (mAITeamContainer == null)
        {
            mAITeamContainer = StaticGameData.Instance.GetTeamInfo(_OpponentTeamId, GameMode.OFFLINE);
            mAITeamContainer.SetUserTeamFlag(false);
            mAITeamContainer._GameMode = GameMode.OFFLINE;
        }
        return mAITeamContainer;
    }

    public override bool IsTestMatch() { return false; }
}
#endregion

#region QuickPlayModeMatchData
public class QuickPlayModeMatchData : MatchDataBase
{
    public int _MatchIndexInFixture;

    public override void CalculateAIScore() { }

    /// <summary>
    /// The match's own team ids, looked up in the quick play team table. Nothing is cached here, so
    /// every call goes back to StaticGameData.
    /// </summary>
    public override TeamDataContainer GetUserTeamInfo()
    {
        // Unlike OfflineMatchData, this leaves the container's user flag and game mode as
        // GetTeamInfo returns them.
        return StaticGameData.Instance.GetTeamInfo(_PlayerTeamId, GameMode.QuickPlay);
    }

    public override TeamDataContainer GetOppoTeamInfo()
    {
        return StaticGameData.Instance.GetTeamInfo(_OpponentTeamId, GameMode.QuickPlay);
    }

    public override bool IsTestMatch() { return false; }
}
#endregion
#endregion

#region Legendary Mode

/// <summary>
/// Unlike the reward and level classes, these values can be changed after construction through the
/// properties.
/// </summary>
[Serializable]
public class LegendaryModeWinReputationData
{
    [SerializeField]
    public int mBallsRemaining;
    [SerializeField]
    public int mRP_WinFT;
    [SerializeField]
    public int mRP_WinReplay;

    /// <summary>
    /// Shared by every instance and created on first request, so GetDescendingComparer returns the
    /// same object each time.
    /// </summary>
    private static IComparer mDescendingComparer;

    private LegendaryModeWinReputationData() { }

    public LegendaryModeWinReputationData(int aBallsRemaining, int aRP_WinFT, int aRP_WinReplay)
    {
        this.mBallsRemaining = aBallsRemaining;
        this.mRP_WinFT = aRP_WinFT;
        this.mRP_WinReplay = aRP_WinReplay;
    }

    public int pBallsRemaining { get { return mBallsRemaining; } set { mBallsRemaining = value; } }
    public int pRP_WinFT { get { return mRP_WinFT; } set { mRP_WinFT = value; } }
    public int pRP_WinReplay { get { return mRP_WinReplay; } set { mRP_WinReplay = value; } }

    public static IComparer GetDescendingComparer()
    {
        if (mDescendingComparer == null)
        {
            mDescendingComparer = new SortDescendingHelper();
        }

        return mDescendingComparer;
    }

    class SortDescendingHelper : IComparer
    {
        //Orders by balls remaining, highest first
        int IComparer.Compare(System.Object a, System.Object b)
        {
            // Both arguments are cast directly, so objects of any other type make the comparer
            // throw InvalidCastException.
            LegendaryModeWinReputationData first = (LegendaryModeWinReputationData)a;
            LegendaryModeWinReputationData second = (LegendaryModeWinReputationData)b;

            // With 5 and 12 balls remaining the result is 1, which puts the 12-ball entry first;
            // equal counts compare as 0.
            if (first.mBallsRemaining < second.mBallsRemaining)
            {
                return 1;
            }
            else if (first.mBallsRemaining > second.mBallsRemaining)
            {
                return -1;
            }

            return 0;
        }


    }
}
#endregion


/// <summary>
/// Read-only once built, like QuickMatchBaseRewardData: values come from the constructor or from
/// serialisation of the private fields.
/// </summary>
[Serializable]
public class LevelUpData
{
    [SerializeField]
    private string mLevelName;

    [SerializeField]
    private int mUserXPRequired;

    [SerializeField]
    private int mRewardStoreItemId;

    [SerializeField]
    private int mRewardStoreItemCnt;

    [SerializeField]
    private int mPremiumCurrency;

    [SerializeField]
    private LevelIconName mLevelIcon;

    private LevelUpData() { }

    public LevelUpData(string aLevelName, int aUserXPRequired, int aStoreItemIdForEventTicket, int aNoOfEventTkt, int aPremiumCurrency, LevelIconName aLevelIcon)
    {
        // aStoreItemIdForEventTicket is stored as the reward store item id and aNoOfEventTkt as
        // its count, read back through pRewardStoreItemId and pRewardStoreItemCnt.
        this.mLevelName = aLevelName;
        this.mUserXPRequired = aUserXPRequired;
        this.mRewardStoreItemId = aStoreItemIdForEventTicket;
        this.mRewardStoreItemCnt = aNoOfEventTkt;
        this.mPremiumCurrency = aPremiumCurrency;
        this.mLevelIcon = aLevelIcon;
    }

    public string pLevelName { get { return mLevelName; } }
    public int pUserXPRequired { get { return mUserXPRequired; } }
    public int pRewardStoreItemId { get { return mRewardStoreItemId; } }
    public int pRewardStoreItemCnt { get { return mRewardStoreItemCnt; } }
    public int pPremiumCurrency { get { return mPremiumCurrency; } }
    public LevelIconName pLevelIcon { get { return mLevelIcon; } }
}

/// <summary>
/// Every field is public, so Unity serialisation reads and writes all six under their field names.
/// </summary>
[Serializable]
public class NotificationsInfo
{
    public int _ID;
    public string _TriggerPoint;
    public string _Title;
    public string _Body;
    public int _Time;
    public string _Priority;
}
