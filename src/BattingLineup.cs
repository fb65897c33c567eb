/*
 * Holds a team's batting order as an array of BatsMan, one per cricketer in team order, along with
 * the current striker and non-striker. The constructor builds the array and sends in slots 0 and
 * 1. ChangeStrike swaps the pair. After a dismissal, GetCurrentOutedBatsman finds the dismissed
 * batter and GetNextBatsman brings in the first player who is neither on field nor out. Every
 * search reads the IsOnField and IsOut flags on each BatsMan; this class sets IsOnField but never
 * clears it. Two flags are kept for callers: a strike-change flag raised by ChangeStrike, and a
 * 50/100 flag set only through Set50Or100Status.
 */
using UnityEngine;

public class BattingLineup
{
    private BattingLineup() { }
    public BattingLineup(IGamePlay aGamePlayRef, TeamDataContainer aTeam)
    {
        mGamePlay = aGamePlayRef;
        InitBattingLineUp(aTeam);
    }

    public IGamePlay pGamePlay
    {
        get
        {
            return mGamePlay;
        }
    }

    private IGamePlay mGamePlay;

    //====================== Init
    public BatsMan[] _ListBatsMan;
    public BatsMan _BatsManOnStrike;
    public BatsMan _BatsManNonStrike;

    /// <summary>
    /// Needs at least two cricketers, because slots 0 and 1 become the opening pair. _IndexTeam and
    /// _IndexInModelList both start equal to the array slot.
    /// </summary>
    private void InitBattingLineUp(TeamDataContainer aTeam)
    {
        TeamDataContainer team_= aTeam;
        Debug.LogError("CountryName:::: " + team_._CountryShortName);

        int cricketerCount_ = aTeam.GetCricketerList().Length;
        this._ListBatsMan = new BatsMan[cricketerCount_];

        for (int i = 0; i < cricketerCount_; i++)
        {
            BatsMan batsman_ = new BatsMan(this);
            batsman_.AssignedCricketer = aTeam.GetCricketer(i);
            this._ListBatsMan[i] = batsman_;
            batsman_._IndexTeam = i;    //Index for Teams
            batsman_._IndexInModelList = i; // Index for CricketersList in InitBattingLineup
        }

        _BatsManOnStrike = _ListBatsMan[0];
        _BatsManOnStrike.IsOnField = true;

        _BatsManNonStrike = _ListBatsMan[1];
        _BatsManNonStrike.IsOnField = true;
    }

    /// <summary>
    /// Stays true after a swap until a caller resets it with SetStrikerChangeStatus(false); further
    /// swaps do not toggle it back.
    /// </summary>
    bool mIsStrikerChanged;
    public void ChangeStrike()
    {
        mIsStrikerChanged = true;

        BatsMan temp_ = this._BatsManOnStrike;
        this._BatsManOnStrike = this._BatsManNonStrike;
        this._BatsManNonStrike = temp_;
    }

    public bool GetStrikerChangeStatus()
    {
        return mIsStrikerChanged;
    }

    public void SetStrikerChangeStatus(bool aIsChanged)
    {
        mIsStrikerChanged = aIsChanged;
    }

    bool mIs50Or100Status;
    public bool Get50Or100Status()
    {
        return mIs50Or100Status;
    }

    public void Set50Or100Status(bool aIsSuccess)
    {
        mIs50Or100Status = aIsSuccess;
    }

    /// <summary>
    /// Swaps two slots without touching _IndexTeam, unlike ChangeBattingOrder, so afterwards a
    /// batter's _IndexTeam may no longer match its slot.
    /// </summary>
    public void UpdateBattingLineUp(int sourceindex_, int destindex_)
    {
        BatsMan temp_ = this._ListBatsMan[sourceindex_];
        this._ListBatsMan[sourceindex_] = this._ListBatsMan[destindex_];
        this._ListBatsMan[destindex_] = temp_;
    }

    /// <summary>
    /// Takes the first slot whose batter is neither on field nor out and puts that batter in place
    /// of the out one, checking the striker before the non-striker, so if both are out each call
    /// replaces only one. The out batter keeps IsOnField true but stops being part of the pair, so
    /// GetCurrentOutedBatsman must be called first. Returns null when nobody is left or neither
    /// current batter is out.
    /// </summary>
    public Cricketer GetNextBatsman()
    {
        for (int i = 0; i < this._ListBatsMan.Length; i++)
        {
            if (_ListBatsMan[i].IsOnField == false && _ListBatsMan[i].IsOut == false)
            {
                if (this._BatsManOnStrike.IsOut == true)
                {
                    this._BatsManOnStrike = this._ListBatsMan[i];
                    this._BatsManOnStrike.IsOnField = true;

                    // The scorecard is told about the new batter only when a game-play reference
                    // exists.
                    if (null != mGamePlay)
                    {
                        mGamePlay.pScoreCardData.NewBatsmanLoaded(_ListBatsMan[i].AssignedCricketer);
                    }

                    return this._ListBatsMan[i].AssignedCricketer;
                }
                else if (this._BatsManNonStrike.IsOut == true)
                {
                    this._BatsManNonStrike = this._ListBatsMan[i];
                    this._BatsManNonStrike.IsOnField = true;

                    if (null != mGamePlay)
                    {
                        mGamePlay.pScoreCardData.NewBatsmanLoaded(_ListBatsMan[i].AssignedCricketer);
                    }

                    return this._ListBatsMan[i].AssignedCricketer;
                }
            }
        }

        return null;
    }
    /// <summary>
    /// Runs the same search as GetNextBatsman without changing anything, so it returns the slot
    /// GetNextBatsman would fill; it returns 0 when there is none, the same value as slot 0.
    /// </summary>
    public int GetNextBatsmanIndex()
    {
        for (int i = 0; i < this._ListBatsMan.Length; i++)
        {
            if (_ListBatsMan[i].IsOnField == false && _ListBatsMan[i].IsOut == false)
            {
                if (this._BatsManOnStrike.IsOut == true)
                {
                    return i;
                }
                else if (this._BatsManNonStrike.IsOut == true)
                {
                    return i;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Marks slots 0 and 1 as on field and makes them the pair, but leaves IsOnField set on
    /// whichever batters were in before.
    /// </summary>
    public void RefreshInitialPair()
    {
        this._BatsManOnStrike = _ListBatsMan[0];
        this._BatsManOnStrike.IsOnField = true;

        this._BatsManNonStrike = _ListBatsMan[1];
        this._BatsManNonStrike.IsOnField = true;
    }

    // Index(aDefaultBatsmanIndex ......... aTargetBatsmanIndex) --------> aTargetBatsmanIndex ......... aDefaultBatsmanIndex
    public void ChangeBattingOrder(int aDefaultBatsmanIndex, int aTargetBatsmanIndex)
    {
        // Moves the batter at aTargetBatsmanIndex down to aDefaultBatsmanIndex by adjacent swaps
        // and shifts the batters in between up one: with 2 and 5, slots 2 to 5 holding A B C D
        // become D A B C after three swaps. Nothing happens when the target is not above the
        // default. _IndexTeam is rewritten for each swapped pair, but _IndexInModelList is not.
        for (int i = 0; i < aTargetBatsmanIndex - aDefaultBatsmanIndex; i++)
        {
            BatsMan temp = _ListBatsMan[aTargetBatsmanIndex - i];
            _ListBatsMan[aTargetBatsmanIndex - i] = _ListBatsMan[aTargetBatsmanIndex - i - 1];
            _ListBatsMan[aTargetBatsmanIndex - i - 1] = temp;

            _ListBatsMan[aTargetBatsmanIndex - i]._IndexTeam = aTargetBatsmanIndex - i;
            _ListBatsMan[aTargetBatsmanIndex - i - 1]._IndexTeam = aTargetBatsmanIndex - i - 1;
        }
    }

    /// <summary>
    /// Returns 0 both for an unknown ID and for a match in the first slot.
    /// </summary>
    public int GetBattingOrderIndex(int aCricketerID)
    {
        for (int i = 0; i < this._ListBatsMan.Length; i++)
        {
            if (_ListBatsMan[i].AssignedCricketer._CricketerId == aCricketerID)
            {
                return i;
            }
        }

        return 0;
    }

    /// <summary>
    /// Returns the batter who is on field, out and still part of the current pair; if both are, the
    /// later one in the array wins. Returns null once GetNextBatsman has replaced the out batter.
    /// </summary>
    public BatsMan GetCurrentOutedBatsman()
    {
        BatsMan currBatsman_ = null;

        for (int i = 0; i < this._ListBatsMan.Length; i++)
        {
            if (_ListBatsMan[i].IsOnField == true && _ListBatsMan[i].IsOut == true)
            {
                if (_ListBatsMan[i] == this._BatsManOnStrike)
                {
                    currBatsman_ = this._ListBatsMan[i];
                }
                else if (_ListBatsMan[i] == this._BatsManNonStrike)
                {
                    currBatsman_ = this._ListBatsMan[i];
                }
            }
        }

        return currBatsman_;
    }


    /// <summary>
    /// Matches by reference and returns -1 when the batter is absent; the Cricketer overload below
    /// does the same against AssignedCricketer.
    /// </summary>
    public int GetBatsManIndex(BatsMan currBatsman_)
    {
        for (int i = 0; i < this._ListBatsMan.Length; i++)
        {
            if (currBatsman_ == this._ListBatsMan[i])
                return i;
        }

        return -1;
    }

    public int GetBatsManIndex(Cricketer currBatsman_)
    {
        for (int i = 0; i < this._ListBatsMan.Length; i++)
        {
            if (currBatsman_ == this._ListBatsMan[i].AssignedCricketer)
                return i;
        }

        return -1;
    }

    /// <summary>
    /// Returns 0 both for an unknown ID and for a batter with no runs.
    /// </summary>
    public int GetBatsManScore(int cricketerId)
    {
        for (int i = 0; i < this._ListBatsMan.Length; i++)
        {
            if (cricketerId == _ListBatsMan[i].AssignedCricketer._CricketerId)
                return (int)_ListBatsMan[i].Run;
        }

        return 0;
    }

    public void OnBatsmanOut()
    {

    }

    /// <summary>
    /// Returns null when no batter carries that cricketer ID.
    /// </summary>
    public BatsMan GetBatsmanUsingCricketerID(int aCricketerId)
    {
        for (int i = 0; i < this._ListBatsMan.Length; i++)
        {
            if (aCricketerId == _ListBatsMan[i].AssignedCricketer._CricketerId)
            {
                return _ListBatsMan[i];
            }
        }

        return null;
    }
}
