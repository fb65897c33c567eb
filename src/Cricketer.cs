/*
 * Holds one cricketer card's identity, rarity, playing role, hands, base powers, appearance and
 * bowling bucket, and lets collections of cards be sorted. SetSortBy stores a static key shared by
 * every instance, and the comparers read it through _SortPerameter on each comparison. Set the key
 * before sorting with GetAscendingComparer or GetDescendingComparer.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Cricketer
{
    //CricketerId,Rarity,Name,Nationality, PlayingMode,BowlingType,BaseBattingStrength,BaseBattingPower,BaseBowlingPower,bowlingBucket,Complexion,beardStyle,hairStyle,MaxStamina
    [Serializable]
    public enum Rarity
	{
		COMMON = 0,
		UNCOMMON,
		RARE,
		LEGENDARY
	}

	[Serializable]
	public enum Mode
	{
		BATSMAN = 0,
		BOWLER,
		ALL_ROUNDER,
		WICKET_KEEPER
	}

	[Serializable]
	public enum BOWLING_TYPE
    {
        FAST = 0,
        FAST_MEDIUM,
        MEDIUM_FAST,
        MEDIUM,
        LEG_SPIN,
        OFF_SPIN
    }

    [Serializable]
	public enum HAND
	{
        LEFT = 0,
        RIGHT
    }
    public enum SORT_BY
    {
        ID = 0,
        BATTING_POWER,
        BOWLING_POWER,
    };

    public int _CricketerId;
	public Rarity _Rarity;
	public string _Name;
	public string _Nationality;
	public Mode _PlayingMode;
	public BOWLING_TYPE _BowlingType;
	public float _BaseBattingStrength;
	public int _BaseBattingPower;
	public int _BaseBowlingPower;
	public string _BowlingBucket;
	public CharacterVariation.Complexion _Complexion;
	public CharacterVariation.BeardStyle _BeardStyle;
	public CharacterVariation.HairStyle _HairStyle;
	public int _MaxStamina;
    public string _ZonePower;
    public HAND _BattingHand;
    public HAND _BowlingHand;

    public int _IDCrickerterDB;

    /// <summary>
    /// Resolves this card's _BowlingBucket through StaticGameData into its delivery list.
    /// </summary>
    public string[] GetLegendaryBowlingDeliveryList()
    {
        return StaticGameData.Instance.GetBowlingData(_BowlingBucket);
    }

    /// <summary>
    /// Static, so one key serves every Cricketer and both comparers; it starts as ID.
    /// </summary>
    private static SORT_BY mSortBy = 0 ;
    private class SortAscendingHelper : IComparer
    {
        /// <summary>
        /// Both arguments must be Cricketer or the cast throws; the larger key returns 1, so keys
        /// 70 and 55 put 55 first.
        /// </summary>
        int IComparer.Compare(object a, object b)
        {
            Cricketer arr1 = (Cricketer)a;
            Cricketer arr2 = (Cricketer)b;
            if (arr1._SortPerameter > arr2._SortPerameter)
                return 1;
            if (arr1._SortPerameter < arr2._SortPerameter)
                return -1;
            else
                return 0;
        }
    }

    private class SortDescendingHelper : IComparer
    {
        /// <summary>
        /// The signs are the reverse of the ascending helper, so keys 70 and 55 put 70 first.
        /// </summary>
        int IComparer.Compare(object a, object b)
        {
            Cricketer arr1 = (Cricketer)a;
            Cricketer arr2 = (Cricketer)b;
            if (arr1._SortPerameter < arr2._SortPerameter)
                return 1;
            if (arr1._SortPerameter > arr2._SortPerameter)
                return -1;
            else
                return 0;
        }
    }

    public static void SetSortBy(SORT_BY aType)
    {
        mSortBy = aType;
    }
    /// <summary>
    /// Chooses the field named by mSortBy at call time; any value outside the enum falls back to
    /// _CricketerId, and _BaseBattingStrength is never a key.
    /// </summary>
    public int _SortPerameter
    {
        get
        {
            switch (mSortBy)
            {
                case SORT_BY.ID:
                    return _CricketerId;
                case SORT_BY.BATTING_POWER:
                    return _BaseBattingPower;
                case SORT_BY.BOWLING_POWER:
                    return _BaseBowlingPower;
                default:
                    return _CricketerId;
            }
        }
    }
    private static IComparer mAscendingComparer;
    /// <summary>
    /// Built on first request and reused afterwards; GetDescendingComparer works the same way.
    /// </summary>
    public static IComparer GetAscendingComparer()
    {
        if (mAscendingComparer == null)
        {
            mAscendingComparer = (IComparer)new SortAscendingHelper();
        }
        return mAscendingComparer;
    }

    private static IComparer mDescendingComparer;
    public static IComparer GetDescendingComparer()
    {
        if (mDescendingComparer == null)
        {
            mDescendingComparer = (IComparer)new SortDescendingHelper();
        }
        return mDescendingComparer;
    }
}
