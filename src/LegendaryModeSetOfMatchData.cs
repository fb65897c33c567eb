/*
 * Describes a set of legendary matches: its id, a comma list of prefixed match ids, the XP needed
 * to unlock it, and parallel arrays of reward item ids and counts, where count i belongs to item
 * i. The parsed content id list and the rewarded cricketer list are built on first request and
 * cached.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class LegendaryModeSetOfMatchData
{
    /// <summary>
    /// One parsed token of mMatchIds: its first character and the number left after it.
    /// </summary>
    [Serializable]
    public struct Item
    {
        public int _Id;
        public char _Prefix;
    }

    [SerializeField] private int mSetId;
    [SerializeField] private string mMatchIds;
    [SerializeField] private int mRequiredUserXPToUnlcokSet;
    [SerializeField] private int[] mRewardItemList;
    [SerializeField] private int[] mRewardItemCntList;
    [SerializeField] private List<Item> mList_ContentIds;
    List<int> mRewardedCricketerList;

    private LegendaryModeSetOfMatchData()
    {
    }
    public LegendaryModeSetOfMatchData(int aSetId, string aMatchIds, int aRequiredUserXPToUnlcokSet, int[] aRewardItemList, int[] aRewardItemCntList)
    {
        mSetId = aSetId;
        mMatchIds = aMatchIds;
        mRequiredUserXPToUnlcokSet = aRequiredUserXPToUnlcokSet;
        mRewardItemList = aRewardItemList;
        mRewardItemCntList = aRewardItemCntList;
        mList_ContentIds = new List<Item>();
    }

    /// <summary>
    /// Parses only while the list is empty. For each token, the first character becomes _Prefix and
    /// every occurrence of it is replaced by '0' before int.Parse, so "M12" gives ('M', 12) and
    /// "A1A" gives ('A', 10). An empty token throws, and a space after a comma makes parsing fail.
    /// </summary>
    public List<Item> GetContentIdArray()
    {
        if (mList_ContentIds.Count == 0)
        {
            string[] idsPrefix = mMatchIds.Split(',');
            Item item;
            for (int i = 0; i < idsPrefix.Length; i++)
            {
                item._Prefix = idsPrefix[i].ToCharArray()[0];
                item._Id = int.Parse(idsPrefix[i].Replace(item._Prefix, '0'));
                mList_ContentIds.Add(item);
            }
        }
        return mList_ContentIds;
    }

    public int GetRewardItemCnt(int aRewardItemId)
    {
        // Returns the count at the first matching index, or 0 when the id is absent or either
        // array is null.
        if (mRewardItemList != null && mRewardItemCntList != null)
        {
            for (int i = 0; i < mRewardItemList.Length; i++)
            {
                if (aRewardItemId == mRewardItemList[i])
                {
                    return mRewardItemCntList[i];
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Sums the counts of ids in the half-open range: items {5, 12, 15} with counts {1, 2, 3} and
    /// range 10 to 15 give 2.
    /// </summary>
    public int GetRewardItemCnt(int aRewardItemIdRangeFrom, int aRewardItemIdRangeTo)
    {
        int cnt = 0;
        if (mRewardItemList != null && mRewardItemCntList != null)
        {
            for (int i = 0; i < mRewardItemList.Length; i++)
            {
                if (mRewardItemList[i] >= aRewardItemIdRangeFrom && mRewardItemList[i] < aRewardItemIdRangeTo)
                {
                    cnt += mRewardItemCntList[i];
                }
            }
        }

        return cnt;
    }

    /// <summary>
    /// Keeps only reward ids inside the card range and adds the first entry of each found store
    /// product's item list, ignoring counts. The list is built once, so later changes are not
    /// picked up.
    /// </summary>
    public List<int> GetRewardedCricketerList()
    {
        if (mRewardedCricketerList == null)
        {
            mRewardedCricketerList = new List<int>();
            if (mRewardItemList != null && mRewardItemCntList != null)
            {
                for (int i = 0; i < mRewardItemList.Length; i++)
                {
                    if (StaticGameData.Instance.pGlobalDataInstance.IsCricketerCard(mRewardItemList[i]))
                    {
                        StoreProductData product = null;
                        if(StaticGameData.Instance.TryGetStoreProductInfo(mRewardItemList[i],out product))
                        mRewardedCricketerList.Add(product._ItemList[0]);
                    }
                }
            }
        }
        return mRewardedCricketerList;
    }
    public int pSetId
    {
        get { return mSetId; }
    }

    public string pMatchIds
    {
        get { return mMatchIds; }
    }

    public int pRequiredUserXPToUnlcokSet
    {
        get { return mRequiredUserXPToUnlcokSet; }
    }

    public int[] pRewardItemList
    {
        get { return mRewardItemList; }
    }

    public int[] pRewardItemCntList
    {
        get { return mRewardItemCntList; }
    }
}
