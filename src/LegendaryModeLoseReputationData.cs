/*
 * Maps a runs-remaining threshold to two RP loss values, mRP_LoseFT and mRP_LoseReplay. The fields
 * are public and are also exposed through read-write properties. A shared comparer sorts entries
 * by runs remaining, highest first.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LegendaryModeLoseReputationData
{
    [SerializeField] public int mRunsRemaining;
    [SerializeField] public int mRP_LoseFT;
    [SerializeField] public int mRP_LoseReplay;
    
    private LegendaryModeLoseReputationData()
    {
    }

    public LegendaryModeLoseReputationData(int arunsRemaining, int aRP_LoseFT, int aRP_LoseReplay)
    {
        mRunsRemaining = arunsRemaining;
        mRP_LoseFT = aRP_LoseFT;
        mRP_LoseReplay = aRP_LoseReplay;
    }

    // LegendaryModeLoseReputationData
    public int pRunsRemaining
    {
        get { return mRunsRemaining; }
        set { mRunsRemaining = value; }
    }

    public int pRP_LoseFT
    {
        get { return mRP_LoseFT; }
        set { mRP_LoseFT = value; }
    }

    public int pRP_LoseReplay
    {
        get { return mRP_LoseReplay; }
        set { mRP_LoseReplay = value; }
    }

    private class SortDescendingHelper : IComparer
    {
        /// <summary>
        /// Both arguments must be of this type or the cast throws; runs remaining of 10, 30 and 20
        /// sort as 30, 20, 10, and equal values compare as 0.
        /// </summary>
        int IComparer.Compare(object a, object b)
        {
            LegendaryModeLoseReputationData arr1 = (LegendaryModeLoseReputationData)a;
            LegendaryModeLoseReputationData arr2 = (LegendaryModeLoseReputationData)b;
            if (arr1.mRunsRemaining < arr2.mRunsRemaining)
                return 1;
            if (arr1.mRunsRemaining > arr2.mRunsRemaining)
                return -1;
            else
                return 0;
        }
    }

    private static IComparer mDescendingComparer;
    /// <summary>
    /// Created on the first call and reused for every later sort.
    /// </summary>
    public static IComparer GetDescendingComparer()
    {
        if (mDescendingComparer == null)
        {
            mDescendingComparer = (IComparer)new SortDescendingHelper();
        }
        return mDescendingComparer;
    }
}
