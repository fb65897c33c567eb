/*
 * A struct whose properties read and write player progress straight to PlayerPrefsPlus under fixed
 * string keys, without caching, so every get is a storage read. Missing keys fall back to 0 or
 * false. A few getters store a default on first read, and the team getter returns a default
 * without storing it. The four match-result values are plain fields held only in memory. Because
 * this is a struct, each copy holds its own match results, while the stored properties are shared
 * through storage. The nested LegendaryProgressData class tracks the unlock frontier of sets and
 * items in memory.
 */
using UnityEngine;
using System;


public struct UserProfileDataContainer
{
    #region SET_PROPERTIES

    public int pSet
    {
        get
        {
            // The first read writes 1, so this getter returns 1 where the key is absent and never
            // the 0 fallback.
            if (!PlayerPrefsPlus.HasKey("KEY_SET_NUM"))

            {
                PlayerPrefsPlus.SetInt("KEY_SET_NUM", 1);

            }

            return PlayerPrefsPlus.GetInt("KEY_SET_NUM", 0);

        }
        set
        {
            PlayerPrefsPlus.SetInt("KEY_SET_NUM", value);
        }
    }

    #endregion

    #region Legendary_MODE
    /// <summary>
    /// Tracks the furthest unlocked set and item. All int fields start at 0, so before any
    /// OnMatchStart call the playing set and item read as set 0, item 0. Init must run before any
    /// unlock, because mCurrentSetTotalItemCount has to hold the item count of the last unlocked
    /// set.
    /// </summary>
    private class LegendaryProgressData
    {
        /* private properties */
        int _LastUnlockedSet;
        int _LastUnlockedSetItem;
        int _LastPlayedMatch;
        int _CurrentPlayingMatchID;

        /* private */ int mMaxSets;
        /* private */ int mCurrentSetTotalItemCount; //this is kind of cache to reduce GetLegenaryInfo()

        /* private */ int mCurrentPlayingSet;
        /* private */ int mCurrentSetItemLockCount;
        /* private */ int mCurrentPlayingSetItem;

        public LegendaryProgressData()
        {
        }
        public void Init()
        {
            mMaxSets = StaticGameData.Instance.GetLegendarySetOfMatchesCount();
            // Caches the number of content ids in the last unlocked set, which UnlockNextItem
            // compares against.
            mCurrentSetTotalItemCount = StaticGameData.Instance.GetLegendarySetOfMatchesInfo(_LastUnlockedSet).GetContentIdArray().Count;
        }

        public void OnMatchStart(int aSet, int aSetItem)
        {
            mCurrentPlayingSet = aSet;
            mCurrentPlayingSetItem = aSetItem;
        }


        void UnlockNextSet()
        {
            // Advances only when a later set exists. With mMaxSets 3 and _LastUnlockedSet 1, 3 > 2
            // holds, so the set becomes 2, the item resets to 0 and the count is cached again. At
            // set 2, 3 > 3 fails and nothing changes, so the final item of the final set stays the
            // frontier.
            if (mMaxSets > _LastUnlockedSet + 1)
            {
                _LastUnlockedSet++;
                _LastUnlockedSetItem = 0;

                mCurrentSetTotalItemCount = StaticGameData.Instance.GetLegendarySetOfMatchesInfo(_LastUnlockedSet).GetContentIdArray().Count;
            }
        }

        public void UnlockNextItem()
        {
            // With 4 items and _LastUnlockedSetItem 2, 4 > 3 holds and the item becomes 3. At item
            // 3, 4 > 4 fails and control moves to the next set.
            if (mCurrentSetTotalItemCount > _LastUnlockedSetItem + 1)
            {
                _LastUnlockedSetItem++;
            }
            else
            {
                UnlockNextSet();
            }
        }

        public void OnMatchEnd(bool bWin)
        {
            if (mCurrentPlayingSet == -1 || mCurrentPlayingSetItem == -1)
            {
                Debug.Log("OnMatchStart must be called at start");
                return;
            }

            // Only a win on the frontier itself, where both the set and the item equal the last
            // unlocked ones, unlocks anything. Losses and replays of earlier items leave progress
            // unchanged.
            if (bWin == true)
            {
                if (mCurrentPlayingSet == _LastUnlockedSet)
                {
                    //the last set is passed.And player won the match.. so umlock next
                    if (mCurrentPlayingSetItem == _LastUnlockedSetItem)
                        UnlockNextItem();
                }
            }
        }
    }

    #region SET_PROPERTIES
    public int pIndexOf_LastUnlockedLegendaryModeSet
    {
        // Both indexes default to 0 when unset. Each write is logged through Debug.LogError with
        // its value.
        get { return (PlayerPrefsPlus.GetInt("KEY_LEGENDARY_LAST_UNLOCK_SET_INDEX", 0)); }
        set { Debug.LogError("SetID:::: " + value); PlayerPrefsPlus.SetInt("KEY_LEGENDARY_LAST_UNLOCK_SET_INDEX", value); }
    }
    public int pIndexOf_LastUnlockedLegendaryModeSetItem
    {
        get { return (PlayerPrefsPlus.GetInt("KEY_LEGENDARY_LAST_UNLOCK_MATCH_INDEX", 0)); }
        set { Debug.LogError("MatchID:::: " + value); PlayerPrefsPlus.SetInt("KEY_LEGENDARY_LAST_UNLOCK_MATCH_INDEX", value); }
    }

    public byte[] pLegendaryModeProgressionDataWin
    {
        get
        {
            // On first read, an empty array is written through the setter, so GetObject then finds
            // a stored value to cast to byte[]. The two other byte-array properties below follow
            // the same pattern.
            if (!PlayerPrefsPlus.HasKey("KEY_LEGENDARY_DATA_WIN"))
                pLegendaryModeProgressionDataWin = new byte[0]; ;

            return (byte[])PlayerPrefsPlus.GetObject("KEY_LEGENDARY_DATA_WIN");
        }
        set
        {
            PlayerPrefsPlus.SetObject("KEY_LEGENDARY_DATA_WIN", value);
        }
    }
    public int pRateUS
    {
        get
        {
            // Writes 0 when absent. That is the same value the fallback gives, but the key then
            // exists.
            if (!PlayerPrefsPlus.HasKey("KEY_RATE_US"))

            {
                PlayerPrefsPlus.SetInt("KEY_RATE_US", 0);

            }

            return PlayerPrefsPlus.GetInt("KEY_RATE_US", 0);

        }
        set
        {
            PlayerPrefsPlus.SetInt("KEY_RATE_US", value);
        }
    }
    public byte[] pLegendaryModeProgressionData
    {
        get
        {
            if (!PlayerPrefsPlus.HasKey("KEY_LEGENDARY_DATA"))
                pLegendaryModeProgressionData = new byte[0]; ;

            return (byte[])PlayerPrefsPlus.GetObject("KEY_LEGENDARY_DATA");
        }
        set
        {
            PlayerPrefsPlus.SetObject("KEY_LEGENDARY_DATA", value);
        }
    }
    public byte[] pLegendaryModeSetReward
    {
        get
        {
            if (!PlayerPrefsPlus.HasKey("KEY_SET_REWARD"))
                pLegendaryModeSetReward = new byte[0]; ;

            return (byte[])PlayerPrefsPlus.GetObject("KEY_SET_REWARD");
        }
        set
        {
            PlayerPrefsPlus.SetObject("KEY_SET_REWARD", value);
        }
    }
    #endregion
    #endregion
    #region User_Tutorials_PROPERTIES
    /// <summary>
    /// All tutorial flags and counters read as false or 0 until they are first written.
    /// </summary>
    public int pTotalLoseCount
    {
        get { return (PlayerPrefsPlus.GetInt("KEY_TOTAL_LOSE", 0)); }
        set { PlayerPrefsPlus.SetInt("KEY_TOTAL_LOSE", value); }
    }
    public bool pIsEventUnlocked
    {
        get { return (PlayerPrefsPlus.GetBool("KEY_EVENT_UNLOCKED", false)); }
        set { PlayerPrefsPlus.SetBool("KEY_EVENT_UNLOCKED", value); }
    }
    public bool pIsWelComeEvent
    {
        get { return (PlayerPrefsPlus.GetBool("KEY_WELCOME_EVENT", false)); }
        set { PlayerPrefsPlus.SetBool("KEY_WELCOME_EVENT", value); }
    }
    public bool pIsUserName
    {
        get { return (PlayerPrefsPlus.GetBool("KEY_ENTER_NAME", false)); }
        set { PlayerPrefsPlus.SetBool("KEY_ENTER_NAME", value); }
    }
    public int pReviveCount
    {
        get { return (PlayerPrefsPlus.GetInt("KEY_REVIVE_COUNT", 0)); }
        set { PlayerPrefsPlus.SetInt("KEY_REVIVE_COUNT", value); }
    }
    public int pIndexOf_CurrentLegendaryModeSet
    {
        get { return (PlayerPrefsPlus.GetInt("KEY_CURRENT_PLAYING_SET", 0)); }
        set { PlayerPrefsPlus.SetInt("KEY_CURRENT_PLAYING_SET", value); }
    }
    public int pIndexOf_CurrentLegendaryModeSetItem
    {
        get { return (PlayerPrefsPlus.GetInt("KEY_CURRENT_PLAYING_SETITEM", 0)); }
        set { PlayerPrefsPlus.SetInt("KEY_CURRENT_PLAYING_SETITEM", value); }
    }

    #endregion

    #region MATCHINFO_PROPERTIES
    /// <summary>
    /// These getters and setters only wrap the fields below and never touch storage, so the values
    /// are lost along with the struct.
    /// </summary>
    public int pCurrentReultRP { get { return mCurrentReultRP; } set { mCurrentReultRP = value; } }
    public int pCurrentReultXP { get { return mCurrentReultXP; } set { mCurrentReultXP = value; } }
    public int pCurrentReultGrindCurrency { get { return mCurrentReultGrindCurrency; } set { mCurrentReultGrindCurrency = value; } }
    public int pCurrentReultPremiumCurrency { get { return mCurrentReultPremiumCurrency; } set { mCurrentReultPremiumCurrency = value; } }
    #endregion

    int mCurrentReultRP;
    int mCurrentReultXP;
    int mCurrentReultGrindCurrency;
    int mCurrentReultPremiumCurrency;

    #region PLAYER_ACHIEVEMENTS_DATA
    public bool pGameInstall
    {
        get { return (PlayerPrefsPlus.GetBool("KEY_GAME_INSTALL", false)); }
        set { PlayerPrefsPlus.SetBool("KEY_GAME_INSTALL", value); }
    }
    public bool pPermission
    {
        get { return (PlayerPrefsPlus.GetBool("KEY_PERMISSION", false)); }
        set { PlayerPrefsPlus.SetBool("KEY_PERMISSION", value); }
    }
    public bool pLoginGPGS
    {
        get { return (PlayerPrefsPlus.GetBool("KEY_GPGSLOGIN", false)); }
        set { PlayerPrefsPlus.SetBool("KEY_GPGSLOGIN", value); }
    }
    public bool pNotify
    {
        get { return (PlayerPrefsPlus.GetBool("KEY_NOTIFICATION", false)); }
        set { PlayerPrefsPlus.SetBool("KEY_NOTIFICATION", value); }
    }

    public bool pTelreliaCongrats
    {
        get
        {
            // Returns the stored bool, which is false when the key is absent.
            if (PlayerPrefsPlus.GetBool("KEY_CONGRATS", false))
            {
                return true;
            }

            return false;
        }
        set { PlayerPrefsPlus.SetBool("KEY_CONGRATS", value); }
    }
    /// <summary>
    /// Each achievement counter reads 0 until written. Writes replace the stored value rather than
    /// adding to it.
    /// </summary>
    public int pAchievementLegend
    {
        get
        {
            return (PlayerPrefsPlus.GetInt("KEY_ACHIEVEMENT_LEGEND", 0));
        }
        set { PlayerPrefsPlus.SetInt("KEY_ACHIEVEMENT_LEGEND", value); }
    }

  
    public int pAchievementEventMatchWin
    {
        get
        {
            return (PlayerPrefsPlus.GetInt("KEY_ACHIEVEMENT_EVENT_MATCH_WIN", 0));
        }
        set { PlayerPrefsPlus.SetInt("KEY_ACHIEVEMENT_EVENT_MATCH_WIN", value); }
    }
    public int pAchievementSingleEventTrophyCount
    {
        get
        {
            return (PlayerPrefsPlus.GetInt("KEY_ACHIEVEMENT_SINGLE_EVENT_TROPHYCOUNT", 0));
        }
        set { PlayerPrefsPlus.SetInt("KEY_ACHIEVEMENT_SINGLE_EVENT_TROPHYCOUNT", value); }
    }

    public int pAchievementLegendaryCardCount
    {
        get
        {
            return (PlayerPrefsPlus.GetInt("KEY_ACHIEVEMENT_LEGENDARY_CARD_COUNT", 0));
        }
        set { PlayerPrefsPlus.SetInt("KEY_ACHIEVEMENT_LEGENDARY_CARD_COUNT", value); }
    }

    public int pAchievementIndianCardCount
    {
        get
        {
            return (PlayerPrefsPlus.GetInt("KEY_ACHIEVEMENT_INDIAN_CARD_COUNT", 0));
        }
        set { PlayerPrefsPlus.SetInt("KEY_ACHIEVEMENT_INDIAN_CARD_COUNT", value); }
    }

    public int pAchievementAusCardCount
    {
        get
        {
            return (PlayerPrefsPlus.GetInt("KEY_ACHIEVEMENT_AUS_CARD_COUNT", 0));
        }
        set { PlayerPrefsPlus.SetInt("KEY_ACHIEVEMENT_AUS_CARD_COUNT", value); }
    }


    public int pAchievementLevelUp
    {
        get
        {
            return (PlayerPrefsPlus.GetInt("KEY_ACHIEVEMENT_LEVELUP", 0));
        }
        set { PlayerPrefsPlus.SetInt("KEY_ACHIEVEMENT_LEVELUP", value); }
    }

    public int pAchievementSix
    {
        get
        {
            return (PlayerPrefsPlus.GetInt("KEY_ACHIEVEMENT_SIX", 0));
        }
        set { PlayerPrefsPlus.SetInt("KEY_ACHIEVEMENT_SIX", value); }
    }

    public int pAchievementFour
    {
        get
        {
            return (PlayerPrefsPlus.GetInt("KEY_ACHIEVEMENT_FOUR", 0));
        }
        set { PlayerPrefsPlus.SetInt("KEY_ACHIEVEMENT_FOUR", value); }
    }

    #endregion
    #region EVENT_MODE

    [System.Serializable]
    public struct EventProgressionData
    {
        public string _Id;
        public int _TrophyCnt;
        public int _WinStreakCnt;
        public int _Rank;
        public bool _Lock;
    }



    public int[] pEventModeUserTeam
    {
        get
        {

            object objectTeam = PlayerPrefsPlus.GetObject("KEY_EVENT_MODE_USER_TEAM");

            // When nothing is stored, a new array of 11 entries, each -1, is returned each time
            // and is not saved. Only the setter persists a team.
            if (objectTeam == null)
            {
                return new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
            }
            else
            {
                return (int[])objectTeam;
            }



        }
        set
        {
            PlayerPrefsPlus.SetObject("KEY_EVENT_MODE_USER_TEAM", value);

        }
    }


    #endregion
}
