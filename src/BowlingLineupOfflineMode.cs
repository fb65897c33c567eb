/*
 * Replaces the weighted choice with a fixed twenty-entry plan over five bowlers. InitBowlingLineUp
 * keeps the five bowlers and all-rounders with the highest _BaseBowlingPower. It then shuffles
 * them with a seed saved in PlayerPrefsPlus, so the order repeats on later runs, and writes list
 * indices into mList_BowlingSequence. GetNextBowler just steps through that list. The base
 * constructor calls both overrides, so when construction ends the current bowler is already
 * sequence entry 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class BowlingLineupOfflineMode : BowlingLineup
{
    public BowlingLineupOfflineMode(GameMode aGameMode, TeamDataContainer aTeam, int aCurrentBowlerId = -1)
        : base(aGameMode, aTeam, aCurrentBowlerId)
    {
    }

    public BowlingLineupOfflineMode(IGamePlay aGamePlayer, TeamDataContainer aTeam, int aCurrentBowlerId = -1)
        : base(aGamePlayer, aTeam, aCurrentBowlerId)
    {
    }

    public override void InitBowlingLineUp(TeamDataContainer aTeam)
    {
        TeamDataContainer team_ = aTeam;

        int cricketerCount_ = aTeam.GetCricketerList().Length;
        List<Bowler> tempList_ = new List<Bowler>();

        for (int i = 0; i < cricketerCount_; i++)
        {
            Cricketer cricketer_ = aTeam.GetCricketer(i);
            if (cricketer_._PlayingMode == Cricketer.Mode.BOWLER || cricketer_._PlayingMode == Cricketer.Mode.ALL_ROUNDER)
            {
                // Team slot 1 is skipped here, as in the base class.
                if (i != GetCurrWicketKeeperAbsoluteIndex())
                {
                    Bowler bowler_ = new Bowler();
                    bowler_._IndexTeam = i;
                    bowler_.AssignedCricketer = cricketer_;
                    tempList_.Add(bowler_);
                }
            }
        }

        // Trims the list to five by removing the lowest _BaseBowlingPower on each pass, taking the
        // earliest on a tie because the test is strict: seven candidates lose their two weakest.
        while (tempList_.Count > 5)
        {
            int min_ = tempList_[0].AssignedCricketer._BaseBowlingPower;
            int minIndex_ = 0;

            for (int i = 0; i < tempList_.Count; i++)
            {
                int power_ = tempList_[i].AssignedCricketer._BaseBowlingPower;

                if (power_ < min_)
                {
                    min_ = power_;
                    minIndex_ = i;
                }
            }

            tempList_.RemoveAt(minIndex_);
        }

        _ListBowler = tempList_.ToArray();

        // Shuffle Bowler

        int randonSeed_ = PlayerPrefsPlus.GetInt("SAVED_RANDOM_SEED", -1);

        // -1 means no seed has been saved yet. The integer Range excludes 5, so a new seed is 0 to
        // 4, and saving it makes later runs repeat the same shuffle.
        if (randonSeed_ == -1)
        {
            randonSeed_ = UnityEngine.Random.Range(0, 5);
            PlayerPrefsPlus.SetInt("SAVED_RANDOM_SEED", randonSeed_);
        }

        // InitState reseeds Unity's shared random generator, so the draws below and any later use
        // of UnityEngine.Random follow this seed.
        UnityEngine.Random.InitState(randonSeed_);
        // Each pass swaps slot 0 with a random slot, which may be slot 0 itself.
        for (int i = 0; i < _ListBowler.Length; i++)
        {
            int nextIndex_ = UnityEngine.Random.Range(0, _ListBowler.Length);
            Bowler bowler_ = this._ListBowler[0];
            this._ListBowler[0] = this._ListBowler[nextIndex_];
            this._ListBowler[nextIndex_] = bowler_;
        }

        // Sequence

        mList_BowlingSequence.Add(0);
        // Entries 1 to 8 alternate bowlers 0 and 1, then bowlers 2 and 3.
        mList_BowlingSequence.Add(1);
        mList_BowlingSequence.Add(0);
        mList_BowlingSequence.Add(1);
        mList_BowlingSequence.Add(2);
        mList_BowlingSequence.Add(3);
        mList_BowlingSequence.Add(2);
        mList_BowlingSequence.Add(3);

        // With five bowlers, Range gives 0 to 4, divided by 5 that is 0, 0.2, 0.4, 0.6 or 0.8, and
        // rounding yields 1 only for 3 and 4. This picks whether bowler 0 or 1 alternates with
        // bowler 4 in entries 9 to 12; the other one returns in entries 17 and 19. rand_2 does the
        // same for bowlers 2 and 3.
        int rand_ = Mathf.RoundToInt((float)UnityEngine.Random.Range(0, _ListBowler.Length) / _ListBowler.Length);
        mList_BowlingSequence.Add(4);
        mList_BowlingSequence.Add(rand_ == 0 ? 0 : 1);
        mList_BowlingSequence.Add(4);
        mList_BowlingSequence.Add(rand_ == 0 ? 0 : 1);

        int rand_2 = Mathf.RoundToInt((float)UnityEngine.Random.Range(0, _ListBowler.Length) / _ListBowler.Length);
        mList_BowlingSequence.Add(4);
        mList_BowlingSequence.Add(rand_2 == 0 ? 2 : 3);
        mList_BowlingSequence.Add(4);
        mList_BowlingSequence.Add(rand_2 == 0 ? 2 : 3);

        // In every outcome each of the five indices appears four times and no entry repeats the
        // one before it; index 4 requires a five-bowler list.
        mList_BowlingSequence.Add(rand_ == 0 ? 1 : 0);
        mList_BowlingSequence.Add(rand_2 == 0 ? 3 : 2);
        mList_BowlingSequence.Add(rand_ == 0 ? 1 : 0);
        mList_BowlingSequence.Add(rand_2 == 0 ? 3 : 2);
    }

    /// <summary>
    /// C# runs these initializers before the base constructor, so the overrides it calls can
    /// already use them.
    /// </summary>
    List<int> mList_BowlingSequence = new List<int>();
    int mCurrBowlingSequenceIndex = -1;

    public override Cricketer GetNextBowler()
    {
        // Advances before reading, so the base constructor's call lands on entry 0; a call after
        // the twentieth entry runs past the end of the list. mFirstBowlerID and the base class
        // weights play no part here.
        mCurrBowlingSequenceIndex++;

        _CurrBowlerIndex = mList_BowlingSequence[mCurrBowlingSequenceIndex];

        _ListBowler[_CurrBowlerIndex].InitBowlerParameter();
        return _ListBowler[_CurrBowlerIndex].AssignedCricketer;
    }
}
