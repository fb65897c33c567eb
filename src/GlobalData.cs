/*
 * Game-wide tuning values: energy cap and refill time, reward timer, RP and XP multipliers, replay
 * and FTUE rewards, store item ids, and rate-us match and set ids. The public constructor sets
 * every field from its arguments, and IsCricketerCard uses the card id range to classify store
 * products.
 */
using System;

[Serializable]
public class GlobalData
{
	public int _MaxEnergy;
	public int _EnergyTime;                 // TIME IN SECONDS
	public int _RewardTime;                 // TIME IN SECONDS
	public int _RPMultiPlier;
	public int _XPMultiPlier;
	public int _PRofGrindCurrency_Replay;
	public int _PRofXP_Replay;
	public int _RP_4s;
	public int _RP_6s;
	public int _FtueRewardXP;
	public int _FtueRewardRP;
	public int _FtueRewardPremiumCurrency;
	/// <summary>
	/// The constructor keeps the caller's array reference, not a copy.
	/// </summary>
	public int[] _RestorableStoreItemList;

    //globlal values instead of constatnt
	public int _StoreItemIdForGrindCurrency;
	public int _StoreItemIdForPremiumCurrency;
	public int _StoreItemIdForEnergy;
	public int _StoreItemIdForUnlimitedEnergy;
	/// <summary>
	/// Inclusive lower bound of the cricketer card id range; _StoreItemCardRangeTo is the exclusive
	/// upper bound.
	/// </summary>
	public int _StoreItemCardIdRangeFrom;
	public int _StoreItemCardRangeTo;
	public int _StoreItemIdForXP;
	public int _StoreItemIdForRP;
    public int _StoreItemIdForEventTicket;
    public int _StoreItemIdForStarterPack;
    public int _StoreItemIdForReviveGem;

    public int _RateUSMatchId;
    public int _RateUSSetId1;
    public int _RateUSSetId2;

    public string _MaliciousApps;

    /// <summary>
    /// Private, so outside code must build instances through the full constructor.
    /// </summary>
    private GlobalData()
	{
	}
	/// <summary>
	/// Arguments are positional, and their order differs from the field order: after the event
	/// ticket id come the three rate-us ids, then the starter pack id, the revive gem id and the
	/// malicious apps string.
	/// </summary>
	public GlobalData(int aMaxEnergy, int aEnergyTime, int aRewardTime, int aRPMultiPlier, int aXPMultiPlier, int aPRofGrindCurrency_Replay, int aPRofXP_Replay, int aRP_4s, int aRP_6s, int aFtueRewardXP, int aFtueRewardRP, int aFtueRewardPremiumCurrency, int[] aRestorableStoreItemList,
					  int aStoreItemIdForGrindCurrency, int aStoreItemIdForPremiumCurrency, int aStoreItemIdForEnergy, int aStoreItemIdForUnlimitedEnergy, int aStoreItemCardIdRangeFrom, int aStoreItemCardRangeTo, int aStoreItemIdForXP, int aStoreItemIdForRP, int aStoreItemIdForEventTicket , int aRateUSMatchId, int aRateUSSetId1,int aRateUSSetId2, int aStoreItemIdForStarterPack, int aStoreItemIdForReviveGem,string aMaliciousApps)
	{
		_MaxEnergy = aMaxEnergy;
		_EnergyTime = aEnergyTime;
		_RewardTime = aRewardTime;
		_RPMultiPlier = aRPMultiPlier;
		_XPMultiPlier = aXPMultiPlier;
		_PRofGrindCurrency_Replay = aPRofGrindCurrency_Replay;
		_PRofXP_Replay = aPRofXP_Replay;
		_RP_4s = aRP_4s;
		_RP_6s = aRP_6s;
		_FtueRewardXP = aFtueRewardXP;
		_FtueRewardRP = aFtueRewardRP;
		_FtueRewardPremiumCurrency = aFtueRewardPremiumCurrency;
		_RestorableStoreItemList = aRestorableStoreItemList;

		_StoreItemIdForGrindCurrency = aStoreItemIdForGrindCurrency;
		_StoreItemIdForPremiumCurrency = aStoreItemIdForPremiumCurrency;
		_StoreItemIdForEnergy = aStoreItemIdForEnergy;
		_StoreItemIdForUnlimitedEnergy = aStoreItemIdForUnlimitedEnergy;
		_StoreItemCardIdRangeFrom = aStoreItemCardIdRangeFrom;
		_StoreItemCardRangeTo = aStoreItemCardRangeTo;
		_StoreItemIdForXP = aStoreItemIdForXP;
		_StoreItemIdForRP = aStoreItemIdForRP;
        _StoreItemIdForEventTicket = aStoreItemIdForEventTicket;

        _RateUSMatchId = aRateUSMatchId;
        _RateUSSetId1 = aRateUSSetId1;
        _RateUSSetId2 = aRateUSSetId2;

        _StoreItemIdForStarterPack= aStoreItemIdForStarterPack;
        _StoreItemIdForReviveGem= aStoreItemIdForReviveGem;
        _MaliciousApps = aMaliciousApps;
    }

    /// <summary>
    /// Half-open range check: with From 1000 and To 2000, ids 1000 and 1999 are cards but 2000 is
    /// not; if From is not below To, no id qualifies.
    /// </summary>
    public bool IsCricketerCard(int aStoreProductId)
    {
        return aStoreProductId >= _StoreItemCardIdRangeFrom && aStoreProductId < _StoreItemCardRangeTo;
    }
}
