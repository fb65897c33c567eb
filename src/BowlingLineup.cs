/*
 * Builds the bowler list for a fielding side and chooses who bowls each over. Eligible cricketers
 * become Bowler entries with equal weights in mBowlerProbabilityList. GetNextBowler draws a new
 * index through Utils.Probability with the current bowler left out, unless a starting bowler ID
 * was given, which is used once. _CurrBowlerIndex holds the current pick that the accessors read.
 * Both virtual steps run from the constructors, so a subclass override is in effect from the very
 * first pick.
 */
using System.Collections.Generic;
using UnityEngine;

public class BowlingLineup
{
    /// <summary>
    /// mFirstBowlerID is set after the first GetNextBowler call here, so aCurrentBowlerId takes
    /// effect only on the next pick; the IGamePlay constructor sets it before the first pick.
    /// </summary>
    public BowlingLineup(GameMode aGameMode, TeamDataContainer aTeam, int aCurrentBowlerId = -1)
    {
        InitBowlingLineUp(aTeam);

        _CurrBowlerIndex = 0;
        GetNextBowler();

        mGameMode = aGameMode;
        mFirstBowlerID = aCurrentBowlerId;
    }

    public BowlingLineup(IGamePlay aGamePlayer, TeamDataContainer aTeam, int aCurrentBowlerId = -1)
    {
        mGamePlay = aGamePlayer;
        InitBowlingLineUp(aTeam);

        mFirstBowlerID = aCurrentBowlerId;
        _CurrBowlerIndex = 0;
        GetNextBowler();

        mGameMode = aGamePlayer.pGameMode;
    }

    // BowlerList
    public Bowler[] _ListBowler;
    public int _CurrBowlerIndex = -1;

    Utils.Probability mBowlerProbabilities = new Utils.Probability();
    Dictionary<int, int> mBowlerProbabilityList = new Dictionary<int, int>();

	int mFirstBowlerID = -1;

    private IGamePlay mGamePlay;
	private GameMode mGameMode;

    public virtual void InitBowlingLineUp(TeamDataContainer aTeam)
    {
        TeamDataContainer team_= aTeam;

        int cricketerCount_ = aTeam.GetCricketerList().Length;
        List<Bowler> tempList_ = new List<Bowler>();

        for (int i = 0; i < cricketerCount_; i++)
        {
            Cricketer cricketer_ = aTeam.GetCricketer(i);
            // Only BOWLER-mode players qualify, and team slot 1 is always skipped; each qualifying
            // player gets weight 30, keyed by its position in the list.
            if (cricketer_._PlayingMode == Cricketer.Mode.BOWLER && i != GetCurrWicketKeeperAbsoluteIndex())
            {
                Bowler bowler_ = new Bowler();
                bowler_._IndexTeam = i;
                bowler_.AssignedCricketer = cricketer_;
                tempList_.Add(bowler_);
                mBowlerProbabilityList.Add(tempList_.Count - 1, 30);
            }
        }

        _ListBowler = tempList_.ToArray();
        mBowlerProbabilities.Set(mBowlerProbabilityList);
    }

    public virtual Cricketer GetNextBowler()
    {
		if (mFirstBowlerID < 0) {
			Debug.Log ("GetNextBowler = " + _CurrBowlerIndex);
			Dictionary<int, int> temp_ = new Dictionary<int, int> ();
			int lastIndex_ = _CurrBowlerIndex;
			foreach (KeyValuePair<int, int> item in mBowlerProbabilityList) {
				// The draw uses only the other bowlers' weights; since the constructors set
				// _CurrBowlerIndex to 0 first, slot 0 is left out of the opening draw.
				if (item.Key != _CurrBowlerIndex) {
					temp_.Add (item.Key, item.Value);
				}
			}

			mBowlerProbabilities.Set (temp_);

			_CurrBowlerIndex = mBowlerProbabilities.GetNextIndex ();
			// A -1 from the draw keeps the previous bowler.
			if (_CurrBowlerIndex == -1) {
				_CurrBowlerIndex = lastIndex_;
			}
		} else {
			for (int i = 0; i < _ListBowler.Length; i++) {
				// An ID that matches no bowler leaves _CurrBowlerIndex unchanged. Either way the
				// ID is cleared below, so it applies to one pick only.
				if (_ListBowler [i].AssignedCricketer._CricketerId == mFirstBowlerID) {
					_CurrBowlerIndex = i;
					break;
				}
			}
		}
		mFirstBowlerID = -1;
        _ListBowler[_CurrBowlerIndex].InitBowlerParameter();
        return _ListBowler[_CurrBowlerIndex].AssignedCricketer;
    }

    public void SetBowlerForcefully(int aIndex)
    {
        // Out-of-range indices are ignored, and unlike GetNextBowler this does not reset the
        // bowler's current-over runs.
        if (aIndex <= _ListBowler.Length - 1 && aIndex >= 0)
        {
            _CurrBowlerIndex = aIndex;
        }
    }

    public Cricketer GetAssignedCricketerForCurrBowler()
    {
        return _ListBowler[_CurrBowlerIndex].AssignedCricketer;
    }

    public Bowler GetCurrBowler()
    {
        return _ListBowler[_CurrBowlerIndex];
    }

    public int GetBowlerIndex(Bowler currBowler_)
    {
        for (int i = 0; i < this._ListBowler.Length; i++)
        {
            if (currBowler_ == this._ListBowler[i])
                return i;
        }

        return -1;
    }

    /// <summary>
    /// Always returns 1, so the second cricketer in team order is kept out of every bowling list.
    /// </summary>
    public int GetCurrWicketKeeperAbsoluteIndex()
    {
        return 1;
    }

    public int GetCurrBowlerAbsoluteIndex()
    {
        return _ListBowler[_CurrBowlerIndex]._IndexTeam;
    }

    /// <summary>
    /// Returns 0 both for an unknown ID and for a match in slot 0.
    /// </summary>
    public int GetBowlingOrderIndex(int aCricketerID)
    {
        for (int i = 0; i < this._ListBowler.Length; i++)
        {
            if (_ListBowler[i].AssignedCricketer._CricketerId == aCricketerID)
            {
                return i;
            }
        }

        return 0;
    }
}
