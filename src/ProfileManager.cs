/*
 * Keeps the player's profile: wallet, XP and level, energy, inventory counts, event progress and
 * career stats live in the saved prefs under fixed keys, while legendary-mode progress (the last
 * unlocked set and item, per-match played and won bytes, per-set reward states) sits in a
 * UserProfileDataContainer flushed by PlayerPrefs.Save. A single instance registered in Awake is
 * the global access point, and on its first Update it rebuilds the legendary unlock state, starts
 * time-bound store products and builds the cricketer card catalog. Match results come in through
 * UpdateLegendaryModeProgression and UpdateEventModeProgression. Those credit rewards through the
 * Add methods, advance unlocks and fire the level-up and set-unlock callbacks and social
 * achievements. While IsGameOffline is set, the balance and inventory getters report zero or
 * nothing, so consume calls fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ss;
using JetFuel.GooglePlayGameServices;

public class ProfileManager : MonoBehaviour
{
	public delegate void OnProfileLevelUpEvent();
	public delegate void OnSetUnlockEvent();
	/// <summary>
	/// Listeners are held in static multicast delegates, so a registration outlives any one
	/// ProfileManager instance and must be undone with the matching UnRegister call.
	/// </summary>
	private static ProfileManager.OnProfileLevelUpEvent mOnProfileLevelUpCallback;
	private static ProfileManager.OnSetUnlockEvent mOnSetUnlockEvent;
	public static ProfileManager Instance
	{
		get
		{
			return ProfileManager.sInstance;
		}
	}

	public UserProfileDataContainer pUserData
	{
		get
		{
			return this.mUserData;
		}
	}

	public UserProfile pUserProfile
	{
		get
		{
			return this.mUserProfile;
		}
	}

	/// <summary>
	/// Each get or set goes straight to the saved prefs, so "pMatchesWon += 1" is a read followed
	/// by a write of the stored value.
	/// </summary>
	public int pMatchesWon
	{
		get
		{
			return PlayerPrefsPlus.GetInt("KEY_LEGEND_TOTAL_MATCH_WON", 0);
		}
		set
		{
			PlayerPrefsPlus.SetInt("KEY_LEGEND_TOTAL_MATCH_WON", value);
		}
	}

	public int pTotalScore
	{
		get
		{
			return PlayerPrefsPlus.GetInt("KEY_LEGEND_TOTAL_SCORE", 0);
		}
		set
		{
			PlayerPrefsPlus.SetInt("KEY_LEGEND_TOTAL_SCORE", value);
		}
	}

	/// <summary>
	/// Holds every legendary match score as "*score" entries: starting from an empty string, scores
	/// of 120 then 45 give "*120*45".
	/// </summary>
	public string pPlayedMatchesRunsList
	{
		get
		{
			return PlayerPrefsPlus.GetString("KEY_MATCHES_PLAYED_RUNS", string.Empty);
		}
		set
		{
			PlayerPrefsPlus.SetString("KEY_MATCHES_PLAYED_RUNS", value);
		}
	}

	public int pTotal_4S
	{
		get
		{
			return PlayerPrefsPlus.GetInt("KEY_LEGEND_TOTAL_4S", 0);
		}
		set
		{
			PlayerPrefsPlus.SetInt("KEY_LEGEND_TOTAL_4S", value);
		}
	}

	public int pTotal_6S
	{
		get
		{
			return PlayerPrefsPlus.GetInt("KEY_LEGEND_TOTAL_6S", 0);
		}
		set
		{
			PlayerPrefsPlus.SetInt("KEY_LEGEND_TOTAL_6S", value);
		}
	}

	/// <summary>
	/// Builds the dictionary on first access if it is null; the field is also created at
	/// construction, so this path only matters if the field has been cleared.
	/// </summary>
	public Dictionary<int, CricketerCard> pEventModeCricketerCardDict
	{
		get
		{
			if (this.mEventModeCricketerCardDict == null)
			{
				this.mEventModeCricketerCardDict = new Dictionary<int, CricketerCard>();
			}
			return this.mEventModeCricketerCardDict;
		}
	}

	public List<CricketerCard> pList_AllCard
	{
		get
		{
			return this.mList_AllCard;
		}
	}

	/// <summary>
	/// Only a flag: the Get... readers and the inventory checks consult it, but the Add... writers
	/// store their values whatever it says.
	/// </summary>
	public bool IsGameOffline
	{
		get
		{
			return this.isGameOffline;
		}
		set
		{
			this.isGameOffline = value;
		}
	}

	
	/// <summary>
	/// Offline, this reports zero, so ConsumePremiumCurrency refuses any positive amount while the
	/// stored balance stays as it was.
	/// </summary>
	public int GetCurrPremiumCurrencyCnt()
	{
		if (IsGameOffline)
		{
			return 0;
		}
		return PlayerPrefsPlus.GetInt(KEY_PREMIUM_CURRENCY, 0);
	}

	public int GetCurrGrindCurrencyCnt()
	{
		if (IsGameOffline)
		{
			return 0;
		}
		return PlayerPrefsPlus.GetInt(KEY_GRIND_CURRENCY, 0);
	}

	public int GetCurrXp()
	{
		if (IsGameOffline)
		{
			return 0;
		}
		return PlayerPrefsPlus.GetInt(KEY_XP, 0);
	}

	public int GetCurrRP()
	{
		if (IsGameOffline)
		{
			return 0;
		}
		return PlayerPrefsPlus.GetInt(KEY_RP, 0);
	}

	/// <summary>
	/// A new profile starts with a full bar.
	/// </summary>
	public int GetCurrEnergy()
	{
		if (IsGameOffline)
		{
			return 0;
		}
		return PlayerPrefsPlus.GetInt(KEY_ENERGY, GetMaxEnergy());
	}

	/// <summary>
	/// Levels count from 1: level N is reached at the cumulative XP of the level table's entry N - 1.
	/// </summary>
	public int GetCurrLevel()
	{
		int level = 1;
		// Entry 0 of the level table is never read, since level 1 needs no XP. With entries 1, 2
		// and 3 needing 100, 250 and 500 XP, 300 XP matches entries 1 and 2 and gives level 3. The
		// loop does not break, so the last entry met sets the level.
		for (int i = 1; i < StaticGameData.Instance.GetLevelUpInfoCount(); i++)
		{
			if (GetCurrXp() >= StaticGameData.Instance.GetLevelUpInfo(i).pUserXPRequired)
			{
				level = i + 1;
			}
		}
		return level;
	}

	public static void RegisterOnLevelupCallback(ProfileManager.OnProfileLevelUpEvent aCallBack)
	{
		// Delegate.Combine with a null current value simply returns the new handler, so the first
		// registration needs no special case.
		ProfileManager.mOnProfileLevelUpCallback = (ProfileManager.OnProfileLevelUpEvent)Delegate.Combine(ProfileManager.mOnProfileLevelUpCallback, aCallBack);
	}

	public static void UnRegisterOnLevelupCallback(ProfileManager.OnProfileLevelUpEvent aCallBack)
	{
		// Removing a handler that was never added leaves the list unchanged; removing the last one
		// leaves null, which the Invoke methods check for.
		ProfileManager.mOnProfileLevelUpCallback = (ProfileManager.OnProfileLevelUpEvent)Delegate.Remove(ProfileManager.mOnProfileLevelUpCallback, aCallBack);
	}

	public static void RegisterOnSetUnlockCallback(ProfileManager.OnSetUnlockEvent aCallBack)
	{
		ProfileManager.mOnSetUnlockEvent = (ProfileManager.OnSetUnlockEvent)Delegate.Combine(ProfileManager.mOnSetUnlockEvent, aCallBack);
	}

	public static void UnRegisterOnSetUnlockCallback(ProfileManager.OnSetUnlockEvent aCallBack)
	{
		ProfileManager.mOnSetUnlockEvent = (ProfileManager.OnSetUnlockEvent)Delegate.Remove(ProfileManager.mOnSetUnlockEvent, aCallBack);
	}

	public void InvokeLevelupCallBack()
	{
		// The null check is needed because invoking a null delegate throws when no listener is
		// registered.
		if (ProfileManager.mOnProfileLevelUpCallback != null)
		{
			ProfileManager.mOnProfileLevelUpCallback();
		}
	}

	public void InvokeSetUnlockCallBack()
	{
		if (ProfileManager.mOnSetUnlockEvent != null)
		{
			ProfileManager.mOnSetUnlockEvent();
		}
	}

	
	private void Awake()
	{
		// The last instance to wake becomes Instance. Each instance adds its own UserProfile
		// component to its game object.
		ProfileManager.sInstance = this;
		this.mUserProfile = base.gameObject.AddComponent<UserProfile>();
	}

	
	private void Update()
	{
		// The setup runs once, on the first frame, after the Awake and Start calls of the scene's
		// starting objects. Its order is legendary progress, then store, then event cards, and
		// IsInitizlized stays false until it begins.
		if (this.mDoOnce)
		{
			this.mDoOnce = false;
			this.InitLegendaryDataSpecific();
			this.InitStoreSpecific();
			this.InitEventModeSpecific();
		}
	}

	
	/// <summary>
	/// True as soon as the first Update has started the setup; callers reading profile data before
	/// then see the catalog and unlock state unbuilt.
	/// </summary>
	public bool IsInitizlized()
	{
		return !this.mDoOnce;
	}

	
	private void InitLegendaryDataSpecific()
	{
		InitLegendaryProgressionData();

		// Reads the 1-based content id of the last unlocked match and passes it less one, so the
		// level achievements are re-checked for progress already made on every start.
		int matchId = StaticGameData.Instance.GetLegendarySetOfMatchesInfo(this.mUserData.pIndexOf_LastUnlockedLegendaryModeSet).GetContentIdArray()[this.mUserData.pIndexOf_LastUnlockedLegendaryModeSetItem]._Id;
		LegendAchieveMent(matchId - 1);
	}

	public void InitEventModeSpecific()
	{
		// Builds the card catalog from the store: each product that is a cricketer card and
		// resolves to a cricketer is keyed by cricketer id and also added to the all-cards list.
		for (int i = 0; i < StaticGameData.Instance.GetAllStoreProductArray().Count; i++)
		{
			if (StaticGameData.Instance.pGlobalDataInstance.IsCricketerCard(StaticGameData.Instance.GetAllStoreProductArray()[i]._ProductId))
			{
				CricketerCard card = new CricketerCard(StaticGameData.Instance.GetAllStoreProductArray()[i]);
				if (card.pCricketer != null)
				{
					// Dictionary.Add throws on a repeated key, so two store products for the same
					// cricketer, or a second run of this method on the same instance, would stop
					// the setup here.
					this.mEventModeCricketerCardDict.Add(card.pCricketer._CricketerId, card);
					this.mList_AllCard.Add(card);
				}
			}
		}
		for (int i = 0; i < StaticGameData.Instance.pEventModeGlobalData._FTUE_CricketerCardReward.Length; i++)
		{
			StoreProductData storeProduct = null;
			// The first-time cards are the profile's default cards: each is given once.
			if (StaticGameData.Instance.TryGetStoreProductInfo(StaticGameData.Instance.pEventModeGlobalData._FTUE_CricketerCardReward[i], out storeProduct) && !this.IsInventoryHasItem(storeProduct._ProductId))
			{
				this.AddItemToInventory(storeProduct, 1);
			}
		}
	}

	public void InitStoreSpecific()
	{
		for (int i = 0; i < StaticGameData.Instance.GetAllStoreProductArray().Count; i++)
		{
			// Only time-bound products get Init; the others are left as loaded.
			if (StaticGameData.Instance.GetAllStoreProductArray()[i].IsTimeBound())
			{
				StaticGameData.Instance.GetAllStoreProductArray()[i].Init();
			}
		}
	}

	
	public bool CheckReplayMatch(int aMatchId)
	{
		// aMatchId is the 0-based match index used by the progression arrays. The answer is true
		// only once that match has been won, which is what makes a later play a replay.
		if (this.mUserData.pLegendaryModeProgressionDataWin[aMatchId] == 1)
		{
			return true;
		}
		return false;
	}

	
	public int pAnimateGrindCurrency
	{
		get
		{
			return this.mAnimateGrindCurrency;
		}
		set
		{
			this.mAnimateGrindCurrency = value;
		}
	}

	public int pAnimatePremiumCurrency
	{
		get
		{
			return this.mAnimatePremiumCurrency;
		}
		set
		{
			this.mAnimatePremiumCurrency = value;
		}
	}

	public int pAnimateEventTicket
	{
		get
		{
			return this.mAnimateEventTicket;
		}
		set
		{
			this.mAnimateEventTicket = value;
		}
	}

    // The wallet is kept on this device, so every credit and debit is made locally whatever the
    // server flags say.
    public void AddGrindCurrency(int aGrindCurrency, bool aSaveToServer = false, bool aCacheLocal = true, string aTag = null)
    {
        AddGrindCurrencyLocally(aGrindCurrency);
    }

    public void AddGrindCurrencyLocally(int aGrindCurrency)
    {
        // A negative amount lowers the stored balance, which is how ConsumeGrindCurrencyLocally
        // debits. Nothing here checks the balance or keeps it from going below zero.
        PlayerPrefsPlus.SetInt(KEY_GRIND_CURRENCY, PlayerPrefsPlus.GetInt(KEY_GRIND_CURRENCY, 0) + aGrindCurrency);
    }

    /// <summary>
    /// Debits only when the balance covers the amount; false leaves the balance as it was.
    /// </summary>
    public bool ConsumeGrindCurrency(int aNoOfGrindCurrency, bool aSaveToServer = false, bool aCacheLocal = true, string aTag = null)
    {
		// A zero amount always passes. Offline, the balance reads as zero, so any positive amount
		// is refused.
		if (GetCurrGrindCurrencyCnt() < aNoOfGrindCurrency)
		{
			return false;
		}
		ConsumeGrindCurrencyLocally(aNoOfGrindCurrency);
		return true;
    }

    public void ConsumeGrindCurrencyLocally(int aGrindCurrency)
    {
        AddGrindCurrencyLocally(-aGrindCurrency);
    }

    public void AddPremiumCurrency(int aPremiumCurrency, bool aSaveToServer = false, bool aCacheLocal = true, string aTag = null)
    {
        AddPremiumCurrencyLocally(aPremiumCurrency);
    }

    public void AddPremiumCurrencyLocally(int aPremiumCurrency)
    {
        PlayerPrefsPlus.SetInt(KEY_PREMIUM_CURRENCY, PlayerPrefsPlus.GetInt(KEY_PREMIUM_CURRENCY, 0) + aPremiumCurrency);
    }

	public bool ConsumePremiumCurrency(int aNoOfPremiumCurrency, bool aSaveToServer = false, bool aCacheLocal = true, string aTag = null)
    {
		// Same rule as the grind wallet: the debit happens only when the reported balance covers
		// the amount.
		if (GetCurrPremiumCurrencyCnt() < aNoOfPremiumCurrency)
		{
			return false;
		}
		ConsumePremiumCurrencyLocally(aNoOfPremiumCurrency);
		return true;
	}

    public void ConsumePremiumCurrencyLocally(int aPremiumCurrency)
    {
        AddPremiumCurrencyLocally(-aPremiumCurrency);
    }

	public void AddXp(int aXP, string leagueId = null, bool aSaveToServer = false, string aTag = null)
    {
        AddXpLocally(aXP);
    }

    /// <summary>
    /// Each level reached gives that level's reward (its gems, its store item and a full energy
    /// bar); the level-up listeners are told once.
    /// </summary>
    public void AddXpLocally(int aXP)
    {
        // The level before the credit is kept so each newly reached level is rewarded once. From
        // level 2, XP reaching level 4 pays table entries 2 and 3, refills energy twice, calls the
        // listeners once and checks level achievements up to 4.
        int lastLevel = GetCurrLevel();
        PlayerPrefsPlus.SetInt(KEY_XP, PlayerPrefsPlus.GetInt(KEY_XP, 0) + aXP);
        // GetCurrLevel is re-evaluated from the stored XP on each pass; the loop runs from the old
        // level plus one to the new level inclusive.
        for (int level = lastLevel + 1; level <= GetCurrLevel(); level++)
        {
            LevelUpData levelInfo = StaticGameData.Instance.GetLevelUpInfo(level - 1);
            AddPremiumCurrencyLocally(levelInfo.pPremiumCurrency);
            // Goes through the id-based overload, so a reward item that is a cricketer card also
            // triggers the card achievements.
            AddItemToInventory(levelInfo.pRewardStoreItemId, (uint)levelInfo.pRewardStoreItemCnt, false);
            AddEnergy(GetMaxEnergy());
        }
        if (GetCurrLevel() > lastLevel)
        {
            InvokeLevelupCallBack();
            LevelUpAchieveMent(GetCurrLevel());
        }
    }

    public void AddReputationPoint(int aRP, string leagueId = null, bool aSaveToServer = false, string aTag = null)
    {
        string text = (aRP < 0) ? ("-" + Mathf.Abs(aRP)) : ("+" + Mathf.Abs(aRP));
        // The amount is added as given, so a negative value lowers the stored points with no
        // floor.
        PlayerPrefsPlus.SetInt(KEY_RP, PlayerPrefsPlus.GetInt(KEY_RP, 0) + aRP);
	}

    public int GetMaxEnergy()
    {
        // The configured maximum is held to 0 through 5: a configured 8 gives 5, and a configured
        // -1 gives 0.
        int num = Mathf.Clamp(StaticGameData.Instance.pGlobalDataInstance._MaxEnergy, 0, 5);
        return num;
    }

    /// <summary>
    /// The bar holds at most GetMaxEnergy; more is dropped.
    /// </summary>
    public void AddEnergy(int aEnergy, bool aForceLocal = false, string aTag = null)
    {
        // Adds to the stored value (a full bar if none is stored) and caps at the maximum: with 4
        // stored, 3 added and a maximum of 5, the bar becomes 5.
        PlayerPrefsPlus.SetInt(KEY_ENERGY, Mathf.Min(PlayerPrefsPlus.GetInt(KEY_ENERGY, GetMaxEnergy()) + aEnergy, GetMaxEnergy()));
    }

	public void AddReviveCount(int aRevive)
	{
		// The revive count lives in the user data, not in the prefs; both match-result methods
		// reset it to zero.
		this.mUserData.pReviveCount += aRevive;
	}

	public void resetReviveCount()
	{
		this.mUserData.pReviveCount = 0;
	}

	public void SetUnlock()
	{
		this.mUserData.pSet++;
	}

	
	public void AddItemToInventory(StoreProductData aProduct, uint aCnt, bool aServerSavingFlag = true, string aTag = null)
	{
		// This overload also tells the product that it was added, then defers the count and the
		// card achievements to the id-based overload.
		this.AddItemToInventory(aProduct._ProductId, aCnt, aServerSavingFlag, aTag);
		aProduct.ItemIsAddedToInventory();
	}

    public void AddItemToInventoryLocally(StoreProductData aProduct, int aCnt)
    {
        // Unlike the id-based overload, this path updates the count and notifies the product but
        // runs no card achievement check.
        PlayerPrefsPlus.SetInt(KEY_INVENTORY + aProduct._ProductId, PlayerPrefsPlus.GetInt(KEY_INVENTORY + aProduct._ProductId, 0) + aCnt);
        aProduct.ItemIsAddedToInventory();
    }

    /// <summary>
    /// Inventory items are counted by store item id (event tickets, unlimited energy, owned cards and
    /// packs).
    /// </summary>
    public void AddItemToInventory(int aItemId, uint aCnt, bool aServerSavingFlag, string aTag = null)
	{
		// Counts are stored one key per item, e.g. item 42 is kept under "KEY_INVENTORY_42"; the
		// count is cast to int before the add.
		PlayerPrefsPlus.SetInt(KEY_INVENTORY + aItemId, PlayerPrefsPlus.GetInt(KEY_INVENTORY + aItemId, 0) + (int)aCnt);
		this.CheckForCardRelatedAchievements(aItemId);
	}

	public bool ConsumeItemFromInvetory(int aItemId, uint aCnt, bool aServerSavingFlag, string aTag = null)
	{
		// The subtraction is done as long so a large unsigned count cannot wrap around. With 3
		// held, asking for 5 gives -2 and fails, while asking for 3 gives 0 and leaves the key at
		// zero. An item with no count fails even for a request of zero.
		if (this.IsInventoryHasItem(aItemId) && this.GetInventoryItemCount(aItemId) - (long)((ulong)aCnt) >= 0L)
		{
				PlayerPrefsPlus.SetInt(KEY_INVENTORY + aItemId, this.GetInventoryItemCount(aItemId) - (int)aCnt);
				return true;
			
		}
		return false;
	}

	public bool IsInventoryHasItem(int aItemId)
	{
		// Offline, every item reads as absent, since the count reads as zero.
		if (IsGameOffline)
		{
			return false;
		}
		return GetInventoryItemCount(aItemId) > 0;
	}

	public int GetInventoryItemCount(int aItemId)
	{
		if (IsGameOffline)
		{
			return 0;
		}
		return PlayerPrefsPlus.GetInt(KEY_INVENTORY + aItemId, 0);
	}

	
	/// <summary>
	/// The unlimited energy item plays for free; otherwise the energy is spent only when the bar
	/// holds enough.
	/// </summary>
	public bool ConsumeEnergy(int aNoOfEnergy)
	{
		// Holding the unlimited energy item makes every play free, and the stored bar is not
		// touched.
		if (this.IsInventoryHasItem(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForUnlimitedEnergy))
		{
			return true;
		}
		if (GetCurrEnergy() < aNoOfEnergy)
		{
			return false;
		}
		// The new value is written from the freshly read bar, so the stored value never drops
		// below zero through this path.
		PlayerPrefsPlus.SetInt(KEY_ENERGY, GetCurrEnergy() - aNoOfEnergy);
		return true;
	}

	
	public void SetIndex(int aSetIndex, int aSetItemIndex)
	{
		// Records which set and item is being played; SaveLinearProgression later starts its walk
		// from this item, so it must be set before the match's result comes in.
		this.mUserData.pIndexOf_CurrentLegendaryModeSet = aSetIndex;
		this.mUserData.pIndexOf_CurrentLegendaryModeSetItem = aSetItemIndex;
		
	}

	public int GetCurrentMatchId()
	{
        // Returns the content id as stored (1-based), unlike LastUnlockedMathID and the result
        // methods, which subtract one to index the progression arrays.
        return StaticGameData.Instance.GetLegendarySetOfMatchesInfo(this.mUserData.pIndexOf_CurrentLegendaryModeSet).GetContentIdArray()[this.mUserData.pIndexOf_CurrentLegendaryModeSetItem]._Id;

	}
    
	public void FirstInstall()
	{
		this.mUserData.pGameInstall = true;
	}

	public void SetTelreliaCongrats()
	{
		this.mUserData.pTelreliaCongrats = true;
	}

	
	public bool UpdateLegendaryModeSetReward(int aSetId)
	{
		byte[] pSetProgressionArray = this.mUserData.pLegendaryModeSetReward;
		// State 1 means the set is finished and its reward timer runs, 2 that the time is up and the
		// reward can be claimed, 3 that it has been claimed (ClaimLegendaryModeSetReward). Only a 1 to
		// 2 transition returns true.
		if (pSetProgressionArray[aSetId] == 1)
		{
			pSetProgressionArray[aSetId] = 2; // reward can be claimed
			this.mUserData.pLegendaryModeSetReward = pSetProgressionArray;
			SaveLegendaryProgressionData(false);
			return true;
		}
		return false;
	}

	
	/// <summary>
	/// Claims a set reward whose time is up (2): the reward is credited once and the set marked
	/// claimed (3). Any other state gives nothing and returns false.
	/// </summary>
	public bool ClaimLegendaryModeSetReward(int aSetId)
	{
		byte[] pSetProgressionArray = this.mUserData.pLegendaryModeSetReward;
		if (pSetProgressionArray[aSetId] != 2)
		{
			return false;
		}
		pSetProgressionArray[aSetId] = 3;
		this.mUserData.pLegendaryModeSetReward = pSetProgressionArray;
		UpdateSetReward(aSetId);
		SaveLegendaryProgressionData(true);
		return true;
	}

	/// <summary>
	/// Returns whether the match had been played before: the first call marks it played and returns
	/// false, and any later call returns true without writing.
	/// </summary>
	private bool UpdateLegendaryModeString(int aMatchId)
	{
		byte[] pProgressionArray = this.mUserData.pLegendaryModeProgressionData;
		if (pProgressionArray[aMatchId] == 0)
		{
			pProgressionArray[aMatchId] = 1; //played
			this.mUserData.pLegendaryModeProgressionData = pProgressionArray;
			SaveLegendaryProgressionData(false);

			return false;
		}
		return true;
	}

	
	/// <summary>
	/// Returns whether the match had already been won: the first win marks it, saves, fires the
	/// level achievements with the 1-based id and returns false.
	/// </summary>
	private bool UpdateLegendaryModeWinString(int aMatchId)
	{
		byte[] pProgressionArray = this.mUserData.pLegendaryModeProgressionDataWin;
		if (pProgressionArray[aMatchId] == 0)
		{
			pProgressionArray[aMatchId] = 1; // won
			this.mUserData.pLegendaryModeProgressionDataWin = pProgressionArray;
			SaveLegendaryProgressionData(false);
			LegendAchieveMent(aMatchId + 1);
			return false;
		}
		return true;
	}

	private int GetWinRewardRP(int aLegendaryMatchId, int aRemainingBalls)
	{
		// Also marks the first win, so the replay flag it stores in mIsReplay decides which RP
		// column applies here and later in UpdateLegendaryModeProgression.
		mIsReplay = UpdateLegendaryModeWinString(aLegendaryMatchId);
		int reputationPointSlabCount = 0;
		int reputationPoints = 0;
		int matchLevelRp = StaticGameData.Instance.GetLegendaryMatchInfo(aLegendaryMatchId)._ReputationPoint;
		// A win with no balls left always uses the table's last slab, with no percentage computed.
		if (aRemainingBalls == 0)
		{
			reputationPointSlabCount = StaticGameData.Instance.GetLegendaryModeWinReputationInfoCount() - 1;
			if (!mIsReplay)
			{
				reputationPoints = StaticGameData.Instance.GetLegendaryModeWinReputationInfo(reputationPointSlabCount).mRP_WinFT;
			}
			else
			{
				reputationPoints = StaticGameData.Instance.GetLegendaryModeWinReputationInfo(reputationPointSlabCount).mRP_WinReplay; 
			}
			return ((reputationPoints * matchLevelRp)/100);
		}

		int maxRemainingBalls = StaticGameData.Instance.GetLegendaryMatchInfo(aLegendaryMatchId)._BallsToPlay;
		// The balls left are turned into a whole percentage of the match's balls: 12 left of 60
		// gives 20. The match's ball count must be above zero.
		int remainingBalls = (aRemainingBalls * 100) / maxRemainingBalls;
		// Slabs are scanned in table order and the first whose threshold the percentage meets is
		// taken, so the table's order decides the payout. With slab RP 50 and match RP 30, the
		// result is 50 * 30 / 100 = 15. If no slab matches, the result is 0.
		for (; reputationPointSlabCount < StaticGameData.Instance.GetLegendaryModeWinReputationInfoCount(); reputationPointSlabCount++)
		{
			if (!mIsReplay)
			{
				if (remainingBalls >= StaticGameData.Instance.GetLegendaryModeWinReputationInfo(reputationPointSlabCount).mBallsRemaining)
				{
					reputationPoints = StaticGameData.Instance.GetLegendaryModeWinReputationInfo(reputationPointSlabCount).mRP_WinFT;
					break;
				}
			}
			else
			{
				if (remainingBalls >= StaticGameData.Instance.GetLegendaryModeWinReputationInfo(reputationPointSlabCount).mBallsRemaining)
				{
					reputationPoints = StaticGameData.Instance.GetLegendaryModeWinReputationInfo(reputationPointSlabCount).mRP_WinReplay;
					break;
				}
			}
		}
		if(reputationPoints == 0)
		{
			return 0;
		}
		return ((reputationPoints * matchLevelRp) / 100);
	}

	public int GetLoseRewardRP(int aLegendaryMatchId, int aRemainingRuns)
	{
		// Marks the match played on the first loss, so the first loss pays the first-time column
		// and later losses pay the replay column.
		mIsReplay = UpdateLegendaryModeString(aLegendaryMatchId);
		return LoseRp(aLegendaryMatchId, aRemainingRuns, mIsReplay);
	}

	private int LoseRp(int aLegendaryMatchId, int aRemainingRuns, bool aReplay)
	{
		int targetScore = StaticGameData.Instance.GetLegendaryMatchInfo(aLegendaryMatchId)._TargetScore;
		// Runs left become a whole percentage of the target, e.g. 50 of 200 gives 25; the target
		// score must be above zero.
		int runsPercentage = (aRemainingRuns * 100) / targetScore;
		int matchLevelRp = StaticGameData.Instance.GetLegendaryMatchInfo(aLegendaryMatchId)._ReputationPoint;
		// With no matching slab the slab value is 1, which after the integer division by 100 gives
		// 0 for any match RP below 100.
		int reputationPoints = 1;
		for (int i = 0; i < StaticGameData.Instance.GetLegendaryModeLoseReputationInfoCount(); i++)
		{
			if (!aReplay)
			{
				if (runsPercentage >= StaticGameData.Instance.GetLegendaryModeLoseReputationInfo(i).mRunsRemaining)
				{
					reputationPoints = StaticGameData.Instance.GetLegendaryModeLoseReputationInfo(i).mRP_LoseFT;
					break;
				}
			}
			else
			{
				if (runsPercentage >= StaticGameData.Instance.GetLegendaryModeLoseReputationInfo(i).mRunsRemaining)
				{
					reputationPoints = StaticGameData.Instance.GetLegendaryModeLoseReputationInfo(i).mRP_LoseReplay;
					break;
				}
			}
		}
		return ((reputationPoints * matchLevelRp)/100);
	}

	/// <summary>
	/// Reads the played flag without writing it, so the RP of a loss can be shown in advance
	/// without marking the match played the way GetLoseRewardRP does.
	/// </summary>
	public int CountLoseRp(int aLegendaryMatchId, int aRemainingRuns)
	{
		bool aReplay = false;
		byte[] mUserData=this.mUserData.pLegendaryModeProgressionData;
		if (mUserData[aLegendaryMatchId] == 1)
		{
			aReplay = true;
		}
		return LoseRp(aLegendaryMatchId, aRemainingRuns, aReplay);
	}

	private void UpdateSetReward(int aIndexOf_Set)
	{
		
		// The set's reward list is read by store item id, one lookup each for premium currency,
		// grind currency, RP and energy. The energy is capped by AddEnergy at the bar's maximum.
		this.AddPremiumCurrency(StaticGameData.Instance.GetLegendarySetOfMatchesInfo(aIndexOf_Set).GetRewardItemCnt(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForPremiumCurrency));
        this.AddGrindCurrency(StaticGameData.Instance.GetLegendarySetOfMatchesInfo(aIndexOf_Set).GetRewardItemCnt(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForGrindCurrency));
        this.AddReputationPoint(StaticGameData.Instance.GetLegendarySetOfMatchesInfo(aIndexOf_Set).GetRewardItemCnt(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForRP));
        this.AddEnergy(StaticGameData.Instance.GetLegendarySetOfMatchesInfo(aIndexOf_Set).GetRewardItemCnt(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForEnergy));
	}

	
	public void UpdateLegendaryModeProgression(int aIndexOf_CurrentPlayingLegendarySet, int aIndexOf_CurrPlayingLegendaryModeSetItem, bool aIsWon, int aStar,int aTotal4s,int aTotal6s,int aTotal100s, int aTotal50s, int aTotalScore, int aRemainingRun, int aRemainingBall)
	{
		// Content ids are 1-based, so one is subtracted to get the index used by the match tables
		// and the progression arrays.
		int matchId = StaticGameData.Instance.GetLegendarySetOfMatchesInfo(aIndexOf_CurrentPlayingLegendarySet).GetContentIdArray()[aIndexOf_CurrPlayingLegendaryModeSetItem]._Id - 1;

		// The balls faced are the match's balls less those left.
		CallCenturyAnalytics(matchId, aTotalScore, StaticGameData.Instance.GetLegendaryMatchInfo(matchId)._BallsToPlay - aRemainingBall, aTotal4s, aTotal6s);

		Dictionary<string, string> keyValues = new Dictionary<string, string>();
		keyValues.Add("KEY_LEGEND_TOTAL_4S", "+" + aTotal4s);
		keyValues.Add("KEY_LEGEND_TOTAL_6S", "+" + aTotal6s);
		keyValues.Add("KEY_TOTAL_50S", "+" + aTotal50s);
		keyValues.Add("KEY_TOTAL_100S", "+" + aTotal100s);
		keyValues.Add("KEY_LEGEND_TOTAL_SCORE", "+" + aTotalScore);
		// Runs are appended as "*score" entries, so the stored string starts with a "*" separator.
		pPlayedMatchesRunsList = pPlayedMatchesRunsList + "*" + aTotalScore;
		// The career total is stored first, and the score achievement is checked against the new
		// total.
		pTotalScore = (pTotalScore + aTotalScore);
		ScoreAchivement(pTotalScore);
		pTotal_4S = (pTotal_4S + aTotal4s);
		pTotal_6S = (pTotal_6S + aTotal6s);
		// Revives are reset on both outcomes, before the loss branch returns.
		resetReviveCount();
		// A loss records its RP as a negative result for the result screen. No RP is credited or
		// debited here, and the unlock state is not saved.
		if (!aIsWon)
		{
			this.mUserData.pTotalLoseCount++;
			int rp = GetLoseRewardRP(matchId, aRemainingRun);
			this.mUserData.pCurrentReultRP = -rp;
			return;
		}
		keyValues.Add("KEY_LEGEND_TOTAL_MATCH_WON", "+" + 1);
		this.pMatchesWon += 1;
		// The win's RP (by the balls left, plus the bonus of the fours and sixes), XP and coins are
		// credited and kept for the win screen; a replay pays their replay share. GetWinRewardRP also
		// marks the first win, which fires the level achievements, shifted by one to the 1-based id.
		LegendaryModeMatchData lMatch = StaticGameData.Instance.GetLegendaryMatchInfo(matchId);
		GlobalData lGlobal = StaticGameData.Instance.pGlobalDataInstance;
		// GetWinRewardRP must run before the XP and coin lines below, because it sets mIsReplay,
		// which they read.
		int winRp = GetWinRewardRP(matchId, aRemainingBall) + aTotal4s * lGlobal._RP_4s + aTotal6s * lGlobal._RP_6s;
		this.mUserData.pCurrentReultRP = winRp;
		// A replay pays a percentage: base XP 200 with a replay share of 25 gives 50, and first
		// wins pay the base in full.
		this.mUserData.pCurrentReultXP = mIsReplay ? (lMatch._XP * lGlobal._PRofXP_Replay) / 100 : lMatch._XP;
		this.mUserData.pCurrentReultGrindCurrency = mIsReplay ? (lMatch._RewardGrindCurrency * lGlobal._PRofGrindCurrency_Replay) / 100 : lMatch._RewardGrindCurrency;
		AddReputationPoint(winRp);
		AddGrindCurrency(this.mUserData.pCurrentReultGrindCurrency);
		AddXp(this.mUserData.pCurrentReultXP);
		mIndexOf_CurrentPlayingLegendarySet = aIndexOf_CurrentPlayingLegendarySet;
		// Unlocks are advanced only after the rewards are credited; SaveLinearProgression compares
		// the played set with the last unlocked one.
		this.SaveLinearProgression(aIndexOf_CurrentPlayingLegendarySet);
		SaveLegendaryProgressionData(false);
	}

    /// <summary>
    /// The last unlocked match as a 0-based index into the progression arrays.
    /// </summary>
    private int LastUnlockedMathID()
    {
        return StaticGameData.Instance.GetLegendarySetOfMatchesInfo(this.mUserData.pIndexOf_LastUnlockedLegendaryModeSet).GetContentIdArray()[this.mUserData.pIndexOf_LastUnlockedLegendaryModeSetItem]._Id - 1;
    }

    /// <summary>
    /// Moves the unlock frontier after a win. When the played set is the last unlocked set, the
    /// frontier moves forward within it or into the next set. Any other set index, including the -1
    /// used at start, only checks whether the frontier sits on its set's final item and that item
    /// is done, and then opens the next set.
    /// </summary>
    public void SaveLinearProgression(int aIndexOf_CurrentPlayingLegendarySet = -1)
    {
        Debug.LogError(aIndexOf_CurrentPlayingLegendarySet + " :     :   " + mUserData.pIndexOf_LastUnlockedLegendaryModeSet);
        if (aIndexOf_CurrentPlayingLegendarySet == this.mUserData.pIndexOf_LastUnlockedLegendaryModeSet)
        {
            int nextIndex = mUserData.pIndexOf_CurrentLegendaryModeSetItem;
            int aLastUnlockedItem = mUserData.pIndexOf_LastUnlockedLegendaryModeSetItem;
            // nextIndex reaches the frontier only when play was on the frontier item already or
            // when the frontier item's prefix is 'E'; otherwise the first pass breaks and nothing
            // moves.
            while (nextIndex < aLastUnlockedItem)
            {
                if (StaticGameData.Instance.GetLegendarySetOfMatchesInfo(aIndexOf_CurrentPlayingLegendarySet).GetContentIdArray()[this.mUserData.pIndexOf_LastUnlockedLegendaryModeSetItem]._Prefix == 'E')
                {
                    nextIndex++;
                }
                else
                {
                    break;
                }
            }
            if (nextIndex == mUserData.pIndexOf_LastUnlockedLegendaryModeSetItem)
            {
                // A frontier on the set's final item opens the next set, unless this is already
                // the last set.
                if (this.mUserData.pIndexOf_LastUnlockedLegendaryModeSetItem >= StaticGameData.Instance.GetLegendarySetOfMatchesInfo(aIndexOf_CurrentPlayingLegendarySet).GetContentIdArray().Count - 1 && this.mUserData.pIndexOf_LastUnlockedLegendaryModeSet < StaticGameData.Instance.GetLegendarySetOfMatchesCount() - 1)
                {
                    UnlockSet();
                }
                else
                {
                    // Otherwise the frontier steps forward past non-'M' items and stops on the
                    // next 'M' item or at the set's end. For items M, E, M with the frontier at 0,
                    // it steps to 1 and then stops on 2.
                    while (this.mUserData.pIndexOf_LastUnlockedLegendaryModeSetItem < StaticGameData.Instance.GetLegendarySetOfMatchesInfo(aIndexOf_CurrentPlayingLegendarySet).GetContentIdArray().Count - 1)
                    {
                        this.mUserData.pIndexOf_LastUnlockedLegendaryModeSetItem++;
                        if (StaticGameData.Instance.GetLegendarySetOfMatchesInfo(aIndexOf_CurrentPlayingLegendarySet).GetContentIdArray()[this.mUserData.pIndexOf_LastUnlockedLegendaryModeSetItem]._Prefix == 'M')
                        {
                            break;
                        }
                    }
                    // A frontier that reached the end only opens the next set when the set's final
                    // item is an 'E' item; a final 'M' waits for its own win.
                    if (this.mUserData.pIndexOf_LastUnlockedLegendaryModeSetItem >= StaticGameData.Instance.GetLegendarySetOfMatchesInfo(aIndexOf_CurrentPlayingLegendarySet).GetContentIdArray().Count - 1 && this.mUserData.pIndexOf_LastUnlockedLegendaryModeSet < StaticGameData.Instance.GetLegendarySetOfMatchesCount() - 1)
                    {
                        if (StaticGameData.Instance.GetLegendarySetOfMatchesInfo(aIndexOf_CurrentPlayingLegendarySet).GetContentIdArray()[StaticGameData.Instance.GetLegendarySetOfMatchesInfo(aIndexOf_CurrentPlayingLegendarySet).GetContentIdArray().Count - 1]._Prefix == 'E')
                        {
                            UnlockSet();
                        }
                    }
                }
            }
        }
        else
        {
           
           // Here the played set is not the last unlocked one. The next set opens only if the
           // frontier is on its set's final item and that item is an 'E' or an 'M' the player has
           // won.
           int aIndex_LastUnlockedLegendaryModeSet = mUserData.pIndexOf_LastUnlockedLegendaryModeSet;
           int aIndex_LastUnlockedLegendaryModeSetItem = this.mUserData.pIndexOf_LastUnlockedLegendaryModeSetItem;

            MonoBehaviour.print(aIndex_LastUnlockedLegendaryModeSet + ":::::" + aIndex_LastUnlockedLegendaryModeSetItem);

            if (aIndex_LastUnlockedLegendaryModeSet < StaticGameData.Instance.GetLegendarySetOfMatchesCount() - 1 && aIndex_LastUnlockedLegendaryModeSetItem >= StaticGameData.Instance.GetLegendarySetOfMatchesInfo(aIndex_LastUnlockedLegendaryModeSet).GetContentIdArray().Count-1)
            {
                if (StaticGameData.Instance.GetLegendarySetOfMatchesInfo(aIndex_LastUnlockedLegendaryModeSet).GetContentIdArray()[aIndex_LastUnlockedLegendaryModeSetItem]._Prefix == 'M')
                {
                    int aMatchId = StaticGameData.Instance.GetLegendarySetOfMatchesInfo(aIndex_LastUnlockedLegendaryModeSet).GetContentIdArray()[aIndex_LastUnlockedLegendaryModeSetItem]._Id-1;
                    if (mUserData.pLegendaryModeProgressionDataWin[aMatchId] == 1)
                    {
                       
                        UnlockSet();
                    }
                }
                else if (StaticGameData.Instance.GetLegendarySetOfMatchesInfo(aIndex_LastUnlockedLegendaryModeSet).GetContentIdArray()[aIndex_LastUnlockedLegendaryModeSetItem]._Prefix == 'E')
                {
                    UnlockSet();
                }
            }
            
        }
	}

	private void UnlockSet()
	{
        // Moves to the next set and puts the frontier on its first item that is not 'E': for items
        // E, E, M it lands on 2.
        this.mUserData.pIndexOf_LastUnlockedLegendaryModeSet++;
		this.mUserData.pIndexOf_LastUnlockedLegendaryModeSetItem = 0;
        int i = 0;
		UnlockSetAnalyticsFirebase(this.mUserData.pIndexOf_LastUnlockedLegendaryModeSet);
		while (i < StaticGameData.Instance.GetLegendarySetOfMatchesInfo(this.mUserData.pIndexOf_LastUnlockedLegendaryModeSet).GetContentIdArray().Count)
		{
			if (StaticGameData.Instance.GetLegendarySetOfMatchesInfo(this.mUserData.pIndexOf_LastUnlockedLegendaryModeSet).GetContentIdArray()[i]._Prefix == 'E')
			{
				this.mUserData.pIndexOf_LastUnlockedLegendaryModeSetItem++;
				i++;
			}
			else
			{
				break;
			}
		}
		this.InvokeSetUnlockCallBack();
		SaveLegendaryProgressionData(true);
	}

	
	private void UnlockSetAnalyticsFirebase( int mUnlockSetNum)
	{
		
	}


	private void LevelUpAnalyticsEvents(int aLevelNum)
	{

		
	}


	
	public void UnlockAll()
	{
		// Puts the frontier on the final item of the second-to-last set, so the last set still
		// opens through SaveLinearProgression's usual rule.
		this.mUserData.pIndexOf_LastUnlockedLegendaryModeSet = StaticGameData.Instance.GetLegendarySetOfMatchesCount() - 2;
		this.mUserData.pIndexOf_LastUnlockedLegendaryModeSetItem = StaticGameData.Instance.GetLegendarySetOfMatchesInfo(this.mUserData.pIndexOf_LastUnlockedLegendaryModeSet).GetContentIdArray().Count - 1;
		SaveLegendaryProgressionData(true);
	}

	public bool IsLegenaryJourneyCompleted()
	{
        Debug.LogError("mUserData.pIndexOf_LastUnlockedLegendaryModeSet:: " + mUserData.pIndexOf_LastUnlockedLegendaryModeSet);
        Debug.LogError("mUserData.pIndexOf_LastUnlockedLegendaryModeSetItem:: " + mUserData.pIndexOf_LastUnlockedLegendaryModeSetItem);
        // Finished means the frontier is on the final item of the final set.
        if (mUserData.pIndexOf_LastUnlockedLegendaryModeSet == StaticGameData.Instance.GetLegendarySetOfMatchesCount() - 1 && mUserData.pIndexOf_LastUnlockedLegendaryModeSetItem == StaticGameData.Instance.GetLegendarySetOfMatchesInfo(mUserData.pIndexOf_LastUnlockedLegendaryModeSet).GetContentIdArray().Count-1)
        {
            return true;
        }
        return false;
	}


    public void ResetAll()
    {
        this.mUserData.pIndexOf_LastUnlockedLegendaryModeSet = 0;
        this.mUserData.pIndexOf_LastUnlockedLegendaryModeSetItem = 0;
        SaveLegendaryProgressionData(true);
    }

    public void EventUnlocked()
	{
		this.mUserData.pIsEventUnlocked = true;
	}

	public void WelocmeEventCompleted()
	{
		this.mUserData.pIsWelComeEvent = true;
	}

	public void UserNameCompleted()
	{
		this.mUserData.pIsUserName = true;
	}

	
	private void LegendAchieveMent(int aMatchId)
	{
        // Achievements are skipped while the social adapter is not signed in; thresholds are
        // checked again on later calls, so a skipped unlock can still come later.
        if (!GameSocialAdapter.Instance.Authenicated)
        {
            return;
        }
        // The checks are cumulative: a value of 20 unlocks the first two level achievements.
        if (aMatchId >= 3)
		{
            GameSocialAdapter.Instance.UnlockAchievement("ACHIEVEMENT_ID_LEVEL1");

        }
        if (aMatchId >= 15)
		{
            GameSocialAdapter.Instance.UnlockAchievement("ACHIEVEMENT_ID_LEVEL2");

        }
        if (aMatchId >= 30)
		{
            GameSocialAdapter.Instance.UnlockAchievement("ACHIEVEMENT_ID_LEVEL3");
        }
	}

	public void CheckForFourAchievement(int aFour)
	{
        if (!GameSocialAdapter.Instance.Authenicated)
        {
            return;
        }
        // The checks are cumulative: 30 fours unlocks the first two; the caller supplies the
        // count.
        if (aFour >= 5)
		{
            // fours smasher

            GameSocialAdapter.Instance.UnlockAchievement("ACHIEVEMENT_ID_FOUR_SMASHER");

        }
        if (aFour >= 25)
		{
            // four machine
            GameSocialAdapter.Instance.UnlockAchievement("ACHIEVEMENT_ID_FOUR_MACHINE");

        }
        if (aFour >= 100)
		{
            // hundred fours
            GameSocialAdapter.Instance.UnlockAchievement("ACHIEVEMENT_ID_HUNDRED_FOURS");
        }
	}

	public void CheckForSixAchievement(int aSix)
	{
        if (!GameSocialAdapter.Instance.Authenicated)
        {
            return;
        }
        if (aSix >= 3)
		{
            // sixes smasher
            GameSocialAdapter.Instance.UnlockAchievement("ACHIEVEMENT_ID_SIX_SMASHER");

        }
        if (aSix >= 10)
		{
            // six machine
            GameSocialAdapter.Instance.UnlockAchievement("ACHIEVEMENT_ID_SIX_MACHINE");
        }
        if (aSix >= 50)
		{
            // hundred sixes
            GameSocialAdapter.Instance.UnlockAchievement("ACHIEVEMENT_ID_HUNDRED_SIXES");
        }
	}

	/// <summary>
	/// Entry i - 2 belongs to level i, so the array covers levels 2 through 20.
	/// </summary>
	private string [] LevelUpAchievementStr ={
		"ACHIEVEMENT_ID_LEVEL_UP_2",
		"ACHIEVEMENT_ID_LEVEL_UP_3",
		"ACHIEVEMENT_ID_LEVEL_UP_4",
		"ACHIEVEMENT_ID_LEVEL_UP_5",
		"ACHIEVEMENT_ID_LEVEL_UP_6",
		"ACHIEVEMENT_ID_LEVEL_UP_7",
		"ACHIEVEMENT_ID_LEVEL_UP_8",
		"ACHIEVEMENT_ID_LEVEL_UP_9",
		"ACHIEVEMENT_ID_LEVEL_UP_10",
		"ACHIEVEMENT_ID_LEVEL_UP_11",
		"ACHIEVEMENT_ID_LEVEL_UP_12",
		"ACHIEVEMENT_ID_LEVEL_UP_13",
		"ACHIEVEMENT_ID_LEVEL_UP_14",
		"ACHIEVEMENT_ID_LEVEL_UP_15",
		"ACHIEVEMENT_ID_LEVEL_UP_16",
		"ACHIEVEMENT_ID_LEVEL_UP_17",
		"ACHIEVEMENT_ID_LEVEL_UP_18",
		"ACHIEVEMENT_ID_LEVEL_UP_19",
		"ACHIEVEMENT_ID_LEVEL_UP_20"
	};

	private void LevelUpAchieveMent(int aLevelNo)
	{
        if (!GameSocialAdapter.Instance.Authenicated)
        {
            return;
        }

        // Unlocks each level achievement up to the given level and stops at the first above it:
        // level 4 unlocks entries 0 to 2. Levels past 20 stop at the array's end.
        for (int i = 2; i < 21; i++)
        {
            if (aLevelNo >= i)
            {
                GameSocialAdapter.Instance.UnlockAchievement(LevelUpAchievementStr[i - 2]);

            }
            else
            {
                return;
            }
        }
		
	}

	private void ScoreAchivement(int aScore)
	{
        if (!GameSocialAdapter.Instance.Authenicated)
        {
            return;
        }

        int aCondition = 1000;
		if (aScore>= 18426 && aCondition < 1)
		{
            GameSocialAdapter.Instance.UnlockAchievement("ACHIEVEMENT_ID_ECLIPSING");
        }
	}
    

	public int GetCardCount(Cricketer.Rarity aRarityType)
	{
		
			return 11;
		
	}

	/// <summary>
	/// An event's progression is kept in the saved prefs under KEY_EVENT_ plus its id; entering once
	/// more is refused.
	/// </summary>
	public bool EnterToEvent(string aEventId)
	{
		// Any stored value for the event, even a locked one, counts as entered.
		string value = PlayerPrefsPlus.GetString(KEY_EVENT + aEventId, string.Empty);
		if (!string.IsNullOrEmpty(value))
		{
			return false;
		}
		// A struct filled field by field; the JSON written here is what GetParticipatedEventInfo
		// and UpdateEventModeProgression read back.
		UserProfileDataContainer.EventProgressionData eventProgressionData;
		eventProgressionData._Id = aEventId;
		eventProgressionData._Lock = false;
		eventProgressionData._TrophyCnt = 0;
		eventProgressionData._WinStreakCnt = 0;
		eventProgressionData._Rank = 0;
		string value2 = JsonUtility.ToJson(eventProgressionData);
		PlayerPrefsPlus.SetString(KEY_EVENT + aEventId, value2);
		return true;
	}

	public bool GetParticipatedEventInfo(string aEventId, ref UserProfileDataContainer.EventProgressionData aProgressionData)
	{
		// Offline, the event reads as not entered and aProgressionData is left untouched.
		if (IsGameOffline)
		{
			return false;
		}
		string value = PlayerPrefsPlus.GetString(KEY_EVENT + aEventId, string.Empty);
		if (!string.IsNullOrEmpty(value))
		{
			UserProfileDataContainer.EventProgressionData eventProgressionData = JsonUtility.FromJson<UserProfileDataContainer.EventProgressionData>(value);
			aProgressionData._TrophyCnt = eventProgressionData._TrophyCnt;
			aProgressionData._WinStreakCnt = eventProgressionData._WinStreakCnt;
			aProgressionData._Rank = eventProgressionData._Rank;
			aProgressionData._Id = aEventId;
			aProgressionData._Lock = eventProgressionData._Lock;
			return true;
		}
		return false;
	}

	/// <summary>
	/// An event match's result: the trophies of its fours and sixes less those of the wickets lost,
	/// and on a win the event's match reward (its trophies and currencies by their multipliers, its
	/// XP as it stands), credited to the event's progression (never below no trophy), the wallet and
	/// the event stats. A win lengthens the win streak, any other result ends it. Returns the
	/// trophies the match changed.
	/// </summary>
	public int UpdateEventModeProgression(string aEventId, GameResult aResult, int aTotal4s, int aTotal6s, int aWicketLost, int aTotalScore)
	{
		EventModeGlobalData lGlobal = StaticGameData.Instance.pEventModeGlobalData;
		EventSpecificFTUE.MatchReward lReward = StaticGameData.Instance.pEventSpecificFTUE._FTUE_Match_Reward_Data;
		// Fours and sixes add trophies and wickets take them away: with 2, 3 and 4 per four, six
		// and wicket, 3 fours, 1 six and 2 wickets give 6 + 3 - 8 = 1.
		int trophies = aTotal4s * lGlobal._TrophyCntOnRunFour + aTotal6s * lGlobal._TrophyCntOnRunSix - aWicketLost * lGlobal._TrophyDiductionOnWicketLost;
		bool lIsWon = aResult == GameResult.WON;
		this.mUserData.pCurrentReultXP = lIsWon ? lReward._BaseXP : 0;
		// Only a win pays the match reward; on a loss the result fields are set to zero, so the
		// result screen shows nothing earned.
		this.mUserData.pCurrentReultGrindCurrency = lIsWon ? lReward._BaseGrind * lReward._CurrencyMultipler : 0;
		this.mUserData.pCurrentReultPremiumCurrency = lIsWon ? lReward._BasePremium * lReward._CurrencyMultipler : 0;
		if (lIsWon)
		{
			trophies += lReward._BaseTrophy * lReward._TrophyMultipler;
			AddXp(this.mUserData.pCurrentReultXP);
			AddGrindCurrency(this.mUserData.pCurrentReultGrindCurrency);
			AddPremiumCurrency(this.mUserData.pCurrentReultPremiumCurrency);
			PlayerPrefsPlus.SetInt("KEY_EVENT_TOTAL_MATCH_WON", PlayerPrefsPlus.GetInt("KEY_EVENT_TOTAL_MATCH_WON", 0) + 1);
			CheckForEventMatchWinAchievenment(PlayerPrefsPlus.GetInt("KEY_EVENT_TOTAL_MATCH_WON", 0));
		}
		PlayerPrefsPlus.SetInt("KEY_EVENT_TOTAL_4S", PlayerPrefsPlus.GetInt("KEY_EVENT_TOTAL_4S", 0) + aTotal4s);
		PlayerPrefsPlus.SetInt("KEY_EVENT_TOTAL_6S", PlayerPrefsPlus.GetInt("KEY_EVENT_TOTAL_6S", 0) + aTotal6s);
		PlayerPrefsPlus.SetInt("KEY_EVENT_TOTAL_SCORE", PlayerPrefsPlus.GetInt("KEY_EVENT_TOTAL_SCORE", 0) + aTotalScore);

		UserProfileDataContainer.EventProgressionData lProgression = new UserProfileDataContainer.EventProgressionData();
		// If the event has no stored entry, the default progression is kept and then written, so
		// this call creates the entry.
		GetParticipatedEventInfo(aEventId, ref lProgression);
		lProgression._Id = aEventId;
		// The stored total never drops below zero: 5 held plus -10 from this match stores 0, while
		// the return value still reports -10.
		lProgression._TrophyCnt = Mathf.Max(0, lProgression._TrophyCnt + trophies);
		lProgression._WinStreakCnt = lIsWon ? lProgression._WinStreakCnt + 1 : 0;
		PlayerPrefsPlus.SetString(KEY_EVENT + aEventId, JsonUtility.ToJson(lProgression));
		CheckForSingleEventTrophyAchievement(lProgression._TrophyCnt);
		resetReviveCount();
		// Every event match, won or lost, marks the event tutorial as complete.
		SaveFtue(ProfileData.FTUEMode.EVENT);
		return trophies;
	}

   public void SetCurrGameMode(GameMode aTargetGameMode)
	{
		this.mCurrGameMode = aTargetGameMode;
	}

	public GameMode GetCurrGameMode()
	{
		return this.mCurrGameMode;
	}

	public void SetEventModeUserTeam(int[] aTeam)
	{
		this.mUserData.pEventModeUserTeam = aTeam;
	}

	public void SetCurrPlayingMatchData(MatchDataBase mMatchData)
	{
		this.mCurrPlayingMatchData = mMatchData;
	}

	public MatchDataBase GetCurrPlayingMatchData()
	{
		return this.mCurrPlayingMatchData;
	}

    public CricketerCard GetCrickterCardInfo(int aCardId)
    {
        // Looks up by cricketer id, the key used by InitEventModeSpecific, and gives null for an
        // unknown id.
        if (this.mEventModeCricketerCardDict.ContainsKey(aCardId))
        {
            return this.mEventModeCricketerCardDict[aCardId];
        }
        return null;
    }

    public bool TryGetCrickterCardInfo(int aCardId, out CricketerCard aCardRef)
    {
        return this.mEventModeCricketerCardDict.TryGetValue(aCardId, out aCardRef);
    }

    public bool TryGetCrickterCardInfoBasedOnStoreId(int aStoreProductId, out CricketerCard aCardRef)
    {
        StoreProductData aProductDataRef = null;
        aCardRef = null;
        if (StaticGameData.Instance.TryGetStoreProductInfo(aStoreProductId, out aProductDataRef))
        {
            // The product's first listed item is taken as the cricketer id, so a card product must
            // list at least one item.
            return this.mEventModeCricketerCardDict.TryGetValue(aProductDataRef._ItemList[0], out aCardRef);
        }
        return false;
    }

	
	/// <summary>
	/// An unset or empty stored name shows as "Guest User".
	/// </summary>
	public string GetUserName(){
		string userName = PlayerPrefsPlus.GetString("KEY_USER_NAME", string.Empty);
		if(string.IsNullOrEmpty(userName)){
			userName = "Guest User";
		}
		return userName;
	}

	public bool IsLegendaryFtueCompleted(){
		return PlayerPrefsPlus.GetInt("KEY_LEGENDARY_FTUE_COMPLETE", 0) == 1;
	}

	public bool IsEventModeFtueCompleted(){
		return PlayerPrefsPlus.GetInt("KEY_EVENT_FTUE_COMPLETE", 0) == 1;
	}
	
	
	public void SetRateUSCount(int aRateCount){
	}

	public void CheckForEventMatchWinAchievenment(int aEventMatchWinCount)
	{
        if (!GameSocialAdapter.Instance.Authenicated)
        {
            return;
        }

        if (aEventMatchWinCount >= 1)
        {
            GameSocialAdapter.Instance.UnlockAchievement("ACHIEVEMENT_ID_FIRST_WIN");
        }

        if (aEventMatchWinCount >= 15)
        {
            GameSocialAdapter.Instance.UnlockAchievement("ACHIEVEMENT_ID_FIFTEEN_WIN");
        }

        if (aEventMatchWinCount >= 45)
        {
            GameSocialAdapter.Instance.UnlockAchievement("ACHIEVEMENT_ID_FORTYFIVE_WIN");
        }
    }

	public void CheckForSingleEventTrophyAchievement(int aTrophyCount)
	{
        if (!GameSocialAdapter.Instance.Authenicated)
        {
            return;
        }
        if (aTrophyCount >= 300)
		{
            // Trophy one
            GameSocialAdapter.Instance.UnlockAchievement("ACHIEVEMENT_ID_TOURNAMENT_LEAGUE_ONE");
        }
        if (aTrophyCount >= 500)
        {
            // Trophy two
            GameSocialAdapter.Instance.UnlockAchievement("ACHIEVEMENT_ID_TOURNAMENT_LEAGUE_TWO");
        }
        if (aTrophyCount >= 1000)
        {
            // Trophy three
            GameSocialAdapter.Instance.UnlockAchievement("ACHIEVEMENT_ID_TOURNAMENT_LEAGUE_THREE");
        }
	}

	/// <summary>
	/// --------------- check for card related achievements
	/// </summary>
	/// <param name="aItemId">A item identifier.</param>
	private void CheckForCardRelatedAchievements(int aItemId)
	{
		CricketerCard cricketCard;
		// Runs on every inventory add; ids that are not card products resolve to no card and skip
		// all checks.
		if (TryGetCrickterCardInfoBasedOnStoreId (aItemId, out cricketCard))
		{
			if (cricketCard.GetRarity () == Cricketer.Rarity.LEGENDARY)
			{
				CheckForLegendsClubAchievement ();
			}
			if (cricketCard.pCricketer._CricketerId == StaticGameData.Instance.pEventModeGlobalData._TelreliaCardId)
			{
				ShowAcquireTelreliaAchievement ();
			}
			//check for patriot
			CheckForPatriotAchievement (cricketCard.pCricketer._Nationality);
		}
	}

	private void CheckForLegendsClubAchievement()
	{
        if (!GameSocialAdapter.Instance.Authenicated)
        {
            return;
        }

        // The card count rises only while signed in, so legendary cards gained while signed out
        // are not counted.
        this.mUserData.pAchievementLegendaryCardCount++;
        // The count maps to bands of the incremental achievement: 2 to 3 cards give 20, 4 to 5
        // give 40, 6 to 7 give 60, 8 to 10 give 80, and 11 or more give 100. A single card gives
        // nothing.
        if (mUserData.pAchievementLegendaryCardCount >= 2 && mUserData.pAchievementLegendaryCardCount < 4)
        {
            GameSocialAdapter.Instance.IncrementalAchievement("ACHIEVEMENT_ID_LEGENDS_CLUB", 20, 20);
        }
        else if (mUserData.pAchievementLegendaryCardCount >= 4 && mUserData.pAchievementLegendaryCardCount < 6)
        {
            GameSocialAdapter.Instance.IncrementalAchievement("ACHIEVEMENT_ID_LEGENDS_CLUB", 40, 40);
        }
        else if (mUserData.pAchievementLegendaryCardCount >= 6 && mUserData.pAchievementLegendaryCardCount < 8)
        {
            GameSocialAdapter.Instance.IncrementalAchievement("ACHIEVEMENT_ID_LEGENDS_CLUB", 60, 60);
        }
        else if (mUserData.pAchievementLegendaryCardCount >= 8 && mUserData.pAchievementLegendaryCardCount < 11)
        {
            GameSocialAdapter.Instance.IncrementalAchievement("ACHIEVEMENT_ID_LEGENDS_CLUB", 80, 80);
        }
        else if (mUserData.pAchievementLegendaryCardCount >= 11)
        {
            GameSocialAdapter.Instance.IncrementalAchievement("ACHIEVEMENT_ID_LEGENDS_CLUB", 100, 100);
        }
	}

	private void CheckForPatriotAchievement(string aNation)
	{
        if (!GameSocialAdapter.Instance.Authenicated)
        {
            return;
        }

        // Only cards from India or Australia count, and the achievement needs 11 owned cards of
        // that nation.
        if (string.CompareOrdinal (aNation, "India") == 0) 
		{
			CricketerCard[] indiancards = CricketerCard.GetCardsFilteredBy (this.GetOwnedCricketerCards (), CricketerCard.FILTER_BY.ONLY_INDIAN_CARDS,false);
			if (indiancards.Length >= 11)
			{
                GameSocialAdapter.Instance.UnlockAchievement("ACHIEVEMENT_ID_PATRIOT");
            }
		} 
		else if (string.CompareOrdinal (aNation, "Australia") == 0) 
		{
			CricketerCard[] ausCards = CricketerCard.GetCardsFilteredBy (this.GetOwnedCricketerCards (), CricketerCard.FILTER_BY.ONLY_AUS_CARDS,false);
			if (ausCards.Length >= 11)
			{
                GameSocialAdapter.Instance.UnlockAchievement("ACHIEVEMENT_ID_PATRIOT");
            }
		}
	}
    
	private void ShowAcquireTelreliaAchievement()
	{
        if (!GameSocialAdapter.Instance.Authenicated)
        {
            return;
        }

        GameSocialAdapter.Instance.UnlockAchievement("ACHIEVEMENT_ID_MAC_DADDY");

    }

    /// <summary>
    /// A finished tutorial is kept on this device (the legendary one under KEY_LEGENDARY_FTUE_COMPLETE).
    /// </summary>
    public void SaveFtue(ProfileData.FTUEMode aType, string aTag = null)
	{
		if (aType == ProfileData.FTUEMode.LEGENDARY)
		{
			PlayerPrefsPlus.SetInt("KEY_LEGENDARY_FTUE_COMPLETE", 1);
		}
		else
		{
			PlayerPrefsPlus.SetInt("KEY_EVENT_FTUE_COMPLETE", 1);
		}
	}

	public CricketerCard[] GetOwnedCricketerCards()
	{
       
		CricketerCard[] outArray;
		// Owned cards are grouped as legendary, rare, uncommon and common, and each group is
		// sorted by batting power, ascending.
		CricketerCard[] allOwnedArray = CricketerCard.GetCardsFilteredBy (pList_AllCard.ToArray(),CricketerCard.FILTER_BY.OWNED_ONLY,false);
		//legendrary
		CricketerCard[] legendaryArray= CricketerCard.GetCardsFilteredBy (allOwnedArray, CricketerCard.FILTER_BY.LEGEND,true);
		// Each filter call with true is followed by GetRemainingCards, whose result feeds the next
		// tier, so these calls must stay in this order.
		outArray = CricketerCard.GetRemainingCards ();
		//rare
		CricketerCard[] rareArray= CricketerCard.GetCardsFilteredBy (outArray, CricketerCard.FILTER_BY.RARE,true);
		outArray = CricketerCard.GetRemainingCards ();
		//uncommon
		CricketerCard[] uncommonArray= CricketerCard.GetCardsFilteredBy (outArray, CricketerCard.FILTER_BY.UNCOMMON,true);
		outArray = CricketerCard.GetRemainingCards ();
		//common
		CricketerCard[] commonArray= CricketerCard.GetCardsFilteredBy (outArray, CricketerCard.FILTER_BY.COMMON,false);
		//sort
		legendaryArray = CricketerCard.GetCardsFilteredBy (legendaryArray, CricketerCard.FILTER_BY.BATTING_POWER_ASCENDING_ORDER,false);
		rareArray= CricketerCard.GetCardsFilteredBy (rareArray, CricketerCard.FILTER_BY.BATTING_POWER_ASCENDING_ORDER,false);
		uncommonArray =CricketerCard.GetCardsFilteredBy (uncommonArray, CricketerCard.FILTER_BY.BATTING_POWER_ASCENDING_ORDER,false);
		commonArray = CricketerCard.GetCardsFilteredBy (commonArray, CricketerCard.FILTER_BY.BATTING_POWER_ASCENDING_ORDER,false);

		CricketerCard[] finalArray = ConcatArrays (legendaryArray, rareArray, uncommonArray, commonArray);
		return finalArray;
	}

	public CricketerCard[] GetNotOwnedCricketerCards()
	{
		
		CricketerCard[] outArray;
		// Cards not owned are grouped by how they can be obtained, and the ones left after those
		// groups are split by rarity.
		CricketerCard[] allOwnedArray = CricketerCard.GetCardsFilteredBy (pList_AllCard.ToArray(),CricketerCard.FILTER_BY.NOT_OWNED_ONLY,false);
		//Purchase by grind
		CricketerCard[] grindPurchaseArray= CricketerCard.GetCardsFilteredBy (allOwnedArray, CricketerCard.FILTER_BY.AVAILABLE_FOR_PURCHASE_WITH_GRIND,true);
		outArray = CricketerCard.GetRemainingCards ();
		//Purchase by premium
		CricketerCard[] premiumPurchaseArray= CricketerCard.GetCardsFilteredBy (allOwnedArray, CricketerCard.FILTER_BY.AVAILABLE_FOR_PURCHASE_WITH_PREMIUM,true);
		outArray = CricketerCard.GetRemainingCards ();
		//In set rewards
		CricketerCard[] setRewardArray= CricketerCard.GetCardsFilteredBy (outArray, CricketerCard.FILTER_BY.IN_SET_REWARDS,true);
		outArray = CricketerCard.GetRemainingCards ();
		//In level
		CricketerCard[] levelArray= CricketerCard.GetCardsFilteredBy (outArray, CricketerCard.FILTER_BY.IN_LEVEL,true);
		outArray = CricketerCard.GetRemainingCards ();
		//In Store
		CricketerCard[] inStoreArray= CricketerCard.GetCardsFilteredBy (outArray, CricketerCard.FILTER_BY.IN_STORE_PACK,true);
		outArray = CricketerCard.GetRemainingCards ();
		//In Event Rewards
		CricketerCard[] inEventRewardArray= CricketerCard.GetCardsFilteredBy (outArray, CricketerCard.FILTER_BY.IN_EVENT_REWARD,false);
		//legendrary
		CricketerCard[] legendaryArray= CricketerCard.GetCardsFilteredBy (inEventRewardArray, CricketerCard.FILTER_BY.LEGEND,true);
		outArray = CricketerCard.GetRemainingCards ();
		//rare
		CricketerCard[] rareArray= CricketerCard.GetCardsFilteredBy (outArray, CricketerCard.FILTER_BY.RARE,true);
		outArray = CricketerCard.GetRemainingCards ();
		//uncommon
		CricketerCard[] uncommonArray= CricketerCard.GetCardsFilteredBy (outArray, CricketerCard.FILTER_BY.UNCOMMON,true);
		outArray = CricketerCard.GetRemainingCards ();
		//common
		CricketerCard[] commonArray= CricketerCard.GetCardsFilteredBy (outArray, CricketerCard.FILTER_BY.COMMON,false);
		
		//sort
		grindPurchaseArray = CricketerCard.GetCardsFilteredBy (grindPurchaseArray, CricketerCard.FILTER_BY.GRIND_CURRENCY_ASCENDING_ORDER,false);
		premiumPurchaseArray= CricketerCard.GetCardsFilteredBy (premiumPurchaseArray, CricketerCard.FILTER_BY.PREMIUM_CURRENCY_ASCENDING_ORDER,false);
		setRewardArray= CricketerCard.GetCardsFilteredBy (setRewardArray, CricketerCard.FILTER_BY.IN_SET_ASCENDING_ORDER,false);
		levelArray= CricketerCard.GetCardsFilteredBy (levelArray, CricketerCard.FILTER_BY.IN_LEVEL_ASCENDING_ORDER,false);
		
		// Store-pack cards come first, then grind and premium purchases, set and level rewards,
		// and last the remaining cards from legendary to common.
		CricketerCard[] finalArray = ConcatArrays (inStoreArray, grindPurchaseArray, premiumPurchaseArray, setRewardArray, levelArray, legendaryArray,rareArray, uncommonArray, commonArray);
		return finalArray;
	}

	private T[] ConcatArrays<T>(params T[][] list)
	{
		// The result's length is the sum of the parts' lengths, and each part is copied in turn at
		// a running offset: parts of 2, 0 and 3 go in at 0, 2 and 2, for 5 in all.
		var result = new T[list.Sum(a => a.Length)];
		int offset = 0;
		for (int x = 0; x < list.Length; x++) {
			list[x].CopyTo (result, offset);
			offset += list[x].Length;
		}
		return result;
	}

	/// <summary>
	/// The progress lives in the saved prefs on this device; they are written out now.
	/// </summary>
	public void SaveLegendaryProgressionData(bool forceUpdate = false)
	{
		PlayerPrefs.Save();
	}

	private void InitLegendaryProgressionData()
	{
		// With KEY_PERMISSION set, the stored progress is kept and only the unlock rule for a
		// non-matching set is applied; otherwise progress starts over at set 0, item 0 with every
		// match and set reward at state 0.
		if (PlayerPrefsPlus.GetBool("KEY_PERMISSION", false))
		{
			// -1 never equals a set index, so SaveLinearProgression takes its branch that only
			// checks the frontier item's set.
			SaveLinearProgression(-1);
		}
		else
		{
			mUserData.pIndexOf_LastUnlockedLegendaryModeSet = 0;
			mUserData.pIndexOf_LastUnlockedLegendaryModeSetItem = 0;
			// One byte per legendary match, indexed by content id less one; the same array is
			// assigned to both the won and the played fields below.
			byte[] legendaryProgressionDataWin = new byte[StaticGameData.Instance.GetLegendaryMatchCount()];
			for (int i = 0; i < StaticGameData.Instance.GetLegendaryMatchCount(); i++)
			{
				legendaryProgressionDataWin[i] = 0;
			}
			mUserData.pLegendaryModeProgressionDataWin = legendaryProgressionDataWin;
			mUserData.pLegendaryModeProgressionData = legendaryProgressionDataWin;
			byte[] setProgressionArray = new byte[StaticGameData.Instance.GetLegendarySetOfMatchesCount()];
			for (int j = 0; j < StaticGameData.Instance.GetLegendarySetOfMatchesCount(); j++)
			{
				setProgressionArray[j] = 0;
			}
			mUserData.pLegendaryModeSetReward = setProgressionArray;
			SaveLegendaryProgressionData(false);
		}
	}


	public void OnLegendaryProgressionDataSave(bool success)
	{
		if (success)
		{
			Debug.Log("Legendary Progression Saved on server");
		}
	}

	
	private void CallCenturyAnalytics(int aMatchid, int aSchinScore, int aBalls, int aFours, int aSixs)
	{
		if (aSchinScore >= 100)
		{
		}
		else if (aSchinScore >= 50)
		{
		}
	}

	
	public void SetCPLTrophyStatusToServer(string aTag)
	{
		if (Instance.IsGameOffline)
		{
			return;
		}
		if (OfflineModeProfileData.Instance.GetOfflineTrophyStatus())
		{
			if(!GetCPLTrophyStatusFrmServer())
			{
			}
		}
	}

	/// <summary>
	/// The game's server is not rebuilt, so it holds no trophy: only the one won here counts.
	/// </summary>
	public bool GetCPLTrophyStatusFrmServer()
	{
		return false;
	}
	private static ProfileManager sInstance;

	private const string KEY_PREMIUM_CURRENCY = "KEY_PREMIUM_CURRENCY";
	private const string KEY_GRIND_CURRENCY = "KEY_GRIND_CURRENCY";
	private const string KEY_XP = "KEY_XP";
	private const string KEY_RP = "KEY_RP";
	private const string KEY_ENERGY = "KEY_ENERGY";
	/// <summary>
	/// Item and event keys are this prefix plus the id, e.g. "KEY_INVENTORY_7".
	/// </summary>
	private const string KEY_INVENTORY = "KEY_INVENTORY_";
	private const string KEY_EVENT = "KEY_EVENT_";

	/// <summary>
	/// Legendary-mode progress and per-match result fields shared by the methods above; it must be
	/// assigned before the first Update, whose setup reads it.
	/// </summary>
	private UserProfileDataContainer mUserData;

	private UserProfile mUserProfile;

	/// <summary>
	/// Cricketer id to card, filled once by InitEventModeSpecific; mList_AllCard holds the same
	/// cards in store order for the filtering methods.
	/// </summary>
	private Dictionary<int, CricketerCard> mEventModeCricketerCardDict = new Dictionary<int, CricketerCard>();
	private List<CricketerCard> mList_AllCard = new List<CricketerCard>();

	/// <summary>
	/// Set by GetWinRewardRP or GetLoseRewardRP and read right after by
	/// UpdateLegendaryModeProgression to choose first-time or replay rewards.
	/// </summary>
	private bool mIsReplay;

	private GameMode mCurrGameMode;

	[SerializeField]
	private MatchDataBase mCurrPlayingMatchData;

	private bool isGameOffline;

	/// <summary>
	/// True until the first Update starts the setup; IsInitizlized reports its inverse.
	/// </summary>
	private bool mDoOnce = true;

	public bool _FirstValueAnimateCurrency;

	private int mAnimateGrindCurrency;

	private int mAnimatePremiumCurrency;

	private int mAnimateEventTicket;

    private int mIndexOf_CurrentPlayingLegendarySet;
}
