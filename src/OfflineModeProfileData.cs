/*
 * Keeps one lazily created instance that stores offline (IPL) and season mode progress. Most
 * values go straight to PlayerPrefsPlus keys, while the fixture list is built in memory and saved
 * through FileManager. SetIPLTeamId_Fixtures builds the fixture order with SetFixtureTeamIds and
 * pairs each entry with a home or away flag from SetHomeAwayHolder. It then saves both arrays as
 * one OfflineModeFileData and caches it in mFixtureTeamId. GetFixtureTeamIds reads that cache and
 * falls back to the saved file when the cache is empty. Methods taking ProfileDataFor choose
 * between parallel offline and season key sets.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class OfflineModeProfileData
{
    private static OfflineModeProfileData mInstance;
    /// <summary>
    /// Created on first read and reused after that; the private constructor stops other code from
    /// making a second instance.
    /// </summary>
    public static OfflineModeProfileData Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new OfflineModeProfileData();
            }
            return mInstance;
        }
    }

    private OfflineModeProfileData()
    {
    }

    /// <summary>
    /// Serializable so FileManager can save and load it as one object. The two arrays run in
    /// parallel: entry i of _HomeAwayHolder is the 0 or 1 flag for fixture i of _FixtureTeamId.
    /// </summary>
    [System.Serializable]
    public struct OfflineModeFileData
    {
        public int[] _FixtureTeamId;
        public int[] _HomeAwayHolder;

        public OfflineModeFileData(int[] aFixtureTeamId, int[] aHomeAwayHolder)
        {
            _FixtureTeamId = aFixtureTeamId;
            _HomeAwayHolder = aHomeAwayHolder;
        }
    }

    /// <summary>
    /// In-memory copy of the last fixtures built or loaded; a default struct with null arrays means
    /// nothing is cached yet.
    /// </summary>
    OfflineModeFileData mFixtureTeamId;
    /// <summary>
    /// Sets the I.P.L. team  data for making offline mode.
    /// </summary>
    /// <param name="aIPLTeamId">A ipl team identifier.</param>
    /// <param name="aTotalTeamCount">A total team count.</param>
    public void SetIPLTeamId_Fixtures(int aIPLTeamId, int aTotalTeamCount)
    {
        // The team id is stored even when no fixtures are built.
        PlayerPrefsPlus.SetInt("KEY_IPL_CURRENT_TEAM_ID", aIPLTeamId);
        // With a zero or negative count only the cache is emptied. Nothing here deletes the saved
        // file, so the next GetFixtureTeamIds loads the earlier fixtures from it again.
        if (aTotalTeamCount > 0)
        {
            // The home/away flags depend on the finished fixture order, so the fixture ids must be
            // built first.
            int[] aFixtureTeamIds = SetFixtureTeamIds(aIPLTeamId, aTotalTeamCount);
            int[] aHomeAwayHolder = SetHomeAwayHolder(aFixtureTeamIds);
            OfflineModeFileData mData = new OfflineModeFileData(aFixtureTeamIds, aHomeAwayHolder);
            // Saving also refreshes mFixtureTeamId, so the cached list matches the saved file.
            FileManager.Instance.SaveData("FIXTURE_TEAM_ID_FILE", mData);
            mFixtureTeamId = mData;
        }
        else
        {
            mFixtureTeamId._FixtureTeamId = null;
            mFixtureTeamId._HomeAwayHolder = null;
        }
    }

    /// <summary>
    /// Gets the I.P.L. team identifier.
    /// </summary>
    /// <returns>The I.P.L. team identifier.</returns>
    public int GetIPLTeamId()
    {
        return PlayerPrefsPlus.GetInt("KEY_IPL_CURRENT_TEAM_ID", 0);
    }

    /// <summary>
    /// Gets the fixture team identifier.
    /// </summary>
    /// <returns>The fixture team identifier.</returns>
    public OfflineModeFileData GetFixtureTeamIds()
    {
        // An empty array counts the same as null, so either one triggers a load from the file.
        if (mFixtureTeamId._FixtureTeamId == null || mFixtureTeamId._FixtureTeamId.Length < 1)
        {
            object aRetValue = FileManager.Instance.LoadData("FIXTURE_TEAM_ID_FILE");
            // If no file is found, the cached value is returned unchanged and may still hold null
            // arrays, so callers must check for that.
            if (aRetValue != null)
            {
                // LoadData returns object, and this unboxing cast throws InvalidCastException if
                // the stored value is of another type.
                mFixtureTeamId = (OfflineModeFileData)aRetValue;
            }
        }
        return mFixtureTeamId;
    }

    /// <summary>
    /// Sets the home away holder.
    /// </summary>
    /// <returns>The home away holder.</returns>
    /// <param name="aFixtureTeamId">A fixture team identifier.</param>
    private int[] SetHomeAwayHolder(int[] aFixtureTeamId)
    {
        int[] mTempData = new int[aFixtureTeamId.Length];
        // Remembers the flag given to each team's first fixture.
        Dictionary<int, int> mTempHolder = new Dictionary<int, int>();
        for (int i = 0; i < aFixtureTeamId.Length; i++)
        {
            if (!mTempHolder.ContainsKey(aFixtureTeamId[i]))
            {
                // Random.Range with int arguments excludes the upper bound, so this gives 0 or 1.
                int aIndex = UnityEngine.Random.Range(0, 2);
                mTempHolder.Add(aFixtureTeamId[i], aIndex);
                mTempData[i] = aIndex;
            }
            else
            {
                // Every later appearance takes the opposite of the first flag, so a team listed
                // twice gets one home and one away fixture. For example, [3,1,4,1,4,3] with first
                // flags 1,0,0 gives [1,0,0,1,1,0].
                if (mTempHolder[aFixtureTeamId[i]] == 0)
                {
                    mTempData[i] = 1;
                }
                else
                {
                    mTempData[i] = 0;
                }
            }
        }
        mTempHolder.Clear();
        return mTempData;
    }

    /// <summary>
    /// Sets the fixture team ids.
    /// </summary>
    /// <param name="aIPLTeamId">A ipl team identifier.</param>
    /// <param name="aTotalTeamCount">A total team count.</param>
    private int[] SetFixtureTeamIds(int aIPLTeamId, int aTotalTeamCount)
    {
        // Two rounds of every team except the player's need 2 * (count - 1) slots; a count of 4
        // gives 6.
        int[] mTempData = new int[aTotalTeamCount * 2 - 2];
        // Each round is drawn with its own call, so the two rounds can come out in different
        // orders.
        int[] aTempHolder1 = Utils.GenericFunctionHolder.GenerateUniqueRandom(aTotalTeamCount, 1, aTotalTeamCount + 1);
        int[] aTempHolder2 = Utils.GenericFunctionHolder.GenerateUniqueRandom(aTotalTeamCount, 1, aTotalTeamCount + 1);
        // The counter carries over into the second loop, so round two continues where round one
        // stopped.
        int aLocalCounter = 0;
        for (int i = 0; i < aTotalTeamCount; i++)
        {
            // Skipping the player's own id keeps each round at count - 1 entries, so the array is
            // filled exactly only if aIPLTeamId appears once in each holder. For example, count 4
            // and player 2 with holders [3,2,1,4] and [1,4,2,3] give [3,1,4,1,4,3].
            if (aTempHolder1[i] != aIPLTeamId)
            {
                mTempData[aLocalCounter] = aTempHolder1[i];
                aLocalCounter++;
            }
        }
        for (int i = 0; i < aTotalTeamCount; i++)
        {
            if (aTempHolder2[i] != aIPLTeamId)
            {
                mTempData[aLocalCounter] = aTempHolder2[i];
                aLocalCounter++;
            }
        }
        return mTempData;
    }

    /// <summary>
    /// Sets the last Play match index.
    /// </summary>
    /// <param name="aIndex">A index.</param>
    public void SetLastWinIPLIndex(int aIndex)
    {
        PlayerPrefsPlus.SetInt("", aIndex);
    }

    /// <summary>
    /// Gets the last win I.P.L. index.
    /// </summary>
    /// <returns>The last win I.P.L. index.</returns>
    public int GetLastWinIPLIndex()
    {
        return PlayerPrefsPlus.GetInt("", -1);
    }

    /// <summary>
    /// Sets the last unlock I.P.L. index.
    /// </summary>
    /// <param name="aIndex">A index.</param>
    public void SetLastUnlockIPLIndex(int aIndex)
    {
        PlayerPrefsPlus.SetInt("KEY_IPL_LAST_UNLOCK_INDEX", aIndex);
    }

    /// <summary>
    /// Gets the last unlock I.P.L. index.
    /// </summary>
    /// <returns>The last unlock I.P.L. index.</returns>
    public int GetLastUnlockIPLIndex()
    {
        // Defaults to 0 when the key has never been set.
        return PlayerPrefsPlus.GetInt("KEY_IPL_LAST_UNLOCK_INDEX", 0);
    }

    /// <summary>
    /// Sets the current I.P.L match index.
    /// </summary>
    /// <param name="aIndex">A index.</param>
    public void SetCurrentPlayingMatchIndex(int aIndex, ProfileDataFor aProfileDataFor)
    {
        // Any ProfileDataFor value other than the two listed stores nothing.
        switch (aProfileDataFor)
        {
            case ProfileDataFor.eForOfflineMode:
                PlayerPrefsPlus.SetInt("KEY_IPL_CURRENT_INDEX", aIndex);
                break;
            case ProfileDataFor.eForSeasonMode:
                PlayerPrefsPlus.SetInt("KEY_SEASON_MODE_CURRENT_INDEX", aIndex);
                break;
        }

    }

    /// <summary>
    /// Gets the current playing I.P.L match index.
    /// </summary>
    /// <returns>The current I.P.L match index.</returns>
    public int GetCurrentPlayingMatchIndex(ProfileDataFor aProfileDataFor)
    {
        // A missing key in either mode gives -1, which separates no stored index from index 0. A
        // value outside the two cases returns 0.
        int aRetValue = 0;
        switch (aProfileDataFor)
        {
            case ProfileDataFor.eForOfflineMode:
                aRetValue = PlayerPrefsPlus.GetInt("KEY_IPL_CURRENT_INDEX", -1);
                break;
            case ProfileDataFor.eForSeasonMode:
                aRetValue = PlayerPrefsPlus.GetInt("KEY_SEASON_MODE_CURRENT_INDEX", -1);
                break;
        }
        return aRetValue;
    }

    /// <summary>
    /// Clears the current I.P.L match index.
    /// </summary>
    public void ClearCurrentPlayingMatchIndex(ProfileDataFor aProfileDataFor)
    {
        switch (aProfileDataFor)
        {
            case ProfileDataFor.eForOfflineMode:
                // The mode's saved seed key is removed together with its index, so one call resets
                // both.
                PlayerPrefsPlus.DeleteKey("SAVED_RANDOM_SEED");
                PlayerPrefsPlus.DeleteKey("KEY_IPL_CURRENT_INDEX");
                break;
            case ProfileDataFor.eForSeasonMode:
                PlayerPrefsPlus.DeleteKey("KEY_SAVED_RANDOM_SEED_SEASON_MODE");
                PlayerPrefsPlus.DeleteKey("KEY_SEASON_MODE_CURRENT_INDEX");
                break;
        }

    }

    public void SetLastScore(int aScore, ProfileDataFor aProfileDataFor)
    {
        switch (aProfileDataFor)
        {
            case ProfileDataFor.eForOfflineMode:
                PlayerPrefsPlus.SetInt("KEY_IPL_LAST_SCORE", aScore);
                break;
            case ProfileDataFor.eForSeasonMode:
                PlayerPrefsPlus.SetInt("KEY_SEASON_MODE_LAST_SCORE", aScore);
                break;
        }

    }

    public int GetLastScore(ProfileDataFor aProfileDataFor)
    {
        // Returns 0 both when the score was never stored and when the mode value matches neither
        // case.
        int aRetValue = 0;
        switch (aProfileDataFor)
        {
            case ProfileDataFor.eForOfflineMode:
                aRetValue = PlayerPrefsPlus.GetInt("KEY_IPL_LAST_SCORE", 0);
                break;
            case ProfileDataFor.eForSeasonMode:
                aRetValue = PlayerPrefsPlus.GetInt("KEY_SEASON_MODE_LAST_SCORE", 0);
                break;
        }
        return aRetValue;
    }

    public void SetOfflineTrophyStatus(bool aIsTrophyEarned)
    {
        // Only true is written, so this method can set the stored status but never clear it.
        if (aIsTrophyEarned)
        {
            PlayerPrefsPlus.SetBool("KEY_IPL_TROPHY_STATUS", aIsTrophyEarned);
        }
    }

    public bool GetOfflineTrophyStatus()
    {
        bool aRetValue = PlayerPrefsPlus.GetBool("KEY_IPL_TROPHY_STATUS", false);
        // When the local flag is false, the status from ProfileManager is checked. A true result
        // is written locally so later calls return before that check.
        if (!aRetValue)
        {
            if (ProfileManager.Instance.GetCPLTrophyStatusFrmServer())
            {
                aRetValue = true;
                PlayerPrefsPlus.SetBool("KEY_IPL_TROPHY_STATUS", true);
            }
        }
        return aRetValue;
    }

    public void SetSeasonModeReviveData(string aValue)
    {
        PlayerPrefsPlus.SetString("KEY_SEASON_MODE_REVIVE_DATA", aValue);
    }

    public string GetSeasonModeReviveData()
    {
        return PlayerPrefsPlus.GetString("KEY_SEASON_MODE_REVIVE_DATA", string.Empty);
    }

    /// <summary>
    /// eForSeasonMode is 1 by implicit numbering after the explicit 0.
    /// </summary>
    public enum ProfileDataFor
    {
        eForOfflineMode = 0,
        eForSeasonMode
    }

    public void SetMatchLoseCount(int aLoseCount)
    {
        PlayerPrefsPlus.SetInt("KEY_MATCH_LOSE_COUNT", aLoseCount);
    }

    public int GetMatchLoseCount()
    {
        return PlayerPrefsPlus.GetInt("KEY_MATCH_LOSE_COUNT", 0);
    }

    public void SetRewardPendingStatus(string aRewardIds, string aRewardCount, bool aIsForMileStone, bool aIsForMatch)
    {
        // The two flags are independent. Both true writes the same strings under both the
        // milestone and match keys, and both false writes nothing.
        if (aIsForMileStone)
        {
            PlayerPrefsPlus.SetString("KEY_REWARD_PENDING_MILESTONE_IDS", aRewardIds);
            PlayerPrefsPlus.SetString("KEY_REWARD_PENDING_MILESTONE_COUNT", aRewardCount);
        }
        if (aIsForMatch)
        {
            PlayerPrefsPlus.SetString("KEY_REWARD_PENDING_MATCH_IDS", aRewardIds);
            PlayerPrefsPlus.SetString("KEY_REWARD_PENDING_MATCH_COUNT", aRewardCount);
        }
    }

    public string GetRewardPendingStatus(bool aIsForMileStone, bool aIsStoreIds)
    {
        string aRetValue = string.Empty;
        // When aIsForMileStone is false, the match keys are read; aIsStoreIds then picks the ids
        // key over the count key.
        if (aIsForMileStone)
        {
            if (aIsStoreIds)
            {
                aRetValue = PlayerPrefsPlus.GetString("KEY_REWARD_PENDING_MILESTONE_IDS", string.Empty);
            }
            else
            {
                aRetValue = PlayerPrefsPlus.GetString("KEY_REWARD_PENDING_MILESTONE_COUNT", string.Empty);
            }
        }
        else
        {
            if (aIsStoreIds)
            {
                aRetValue = PlayerPrefsPlus.GetString("KEY_REWARD_PENDING_MATCH_IDS", string.Empty);
            }
            else
            {
                aRetValue = PlayerPrefsPlus.GetString("KEY_REWARD_PENDING_MATCH_COUNT", string.Empty);
            }
        }
        return aRetValue;
    }
}
