/*
 * Keeps one batter's innings tally for a BattingLineup: balls faced, missed balls, power shots,
 * runs, fours, sixes, how they were dismissed and the team score when they fell. Each delivery's
 * BallResultParameterStruct arrives through UpdateBatsmanStats, and dismissals arrive through
 * UpdateOutParameter, which also builds the scorecard text kept in MOutStatus. The bowler and
 * fielder are stored only as IDs. They are looked up through the owning lineup's
 * pGamePlay.pBowlingTeam each time they are read, so the lineup reference from the constructor
 * must be set before any dismissal is recorded.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

[Serializable]
public class BatsMan
{
    /// <summary>
    /// This constructor leaves mBattingLineupScriptRef null, so OutBowler, OutAssociateFielder and
    /// UpdateOutParameter fail on an instance built through it.
    /// </summary>
    private BatsMan(){}
    public BatsMan(BattingLineup aRef)
    {
        this.mBattingLineupScriptRef = aRef;
    }

    //========================== Init

    public ObscuredInt _IndexTeam;  // Equals to Index in Model-Team List Only

    private Cricketer mAssignedCricketer;
    public Cricketer AssignedCricketer
    {
        get
        {
            return mAssignedCricketer;
        }
        set
        {
            mAssignedCricketer = value;
        }
    }

    public ObscuredInt _IndexInModelList;   // Equals to Index in Model-Batsman List Only

    private ObscuredInt mBall;
    public ObscuredInt Ball
    {
        get
        {
            return mBall;
        }
        set
        {
            mBall = value;
        }
    }

    private ObscuredInt mMissedBall;
    public ObscuredInt BallMissed
    {
        get
        {
            return mMissedBall;
        }
        set
        {
            mMissedBall = value;
        }
    }

    private ObscuredInt mPowerShots;
    public ObscuredInt PowerShots
    {
        get
        {
            return mPowerShots;
        }
        set
        {
            mPowerShots = value;
        }
    }

    private ObscuredInt mRun;
    public ObscuredInt Run
    {
        get
        {
            return mRun;
        }
        set
        {
            mRun = value;
        }
    }

    private ObscuredInt m4s;
    public ObscuredInt Fours
    {
        get
        {
            return m4s;
        }
        set
        {
            m4s = value;
        }
    }

    private ObscuredInt m6s;
    public ObscuredInt Sixs
    {
        get
        {
            return m6s;
        }
        set
        {
            m6s = value;
        }
    }

    private ObscuredBool mIsOut;
    public ObscuredBool IsOut
    {
        get
        {
            return mIsOut;
        }
        set
        {
            mIsOut = value;
        }
    }

    /// <summary>
    /// NOT_OUT is 0, so a new BatsMan reports NOT_OUT from OutresultType until UpdateOutParameter
    /// stores a dismissal type.
    /// </summary>
    public enum OutResult
    {
        NOT_OUT = 0,
        BOWLED,
        CATCH,
        RUNOUT,
        LBW
    }
    private BatsMan.OutResult mOutresult;
    public BatsMan.OutResult OutresultType
    {
        get
        {
            return mOutresult;
        }
        set
        {
            mOutresult = value;
        }
    }

    private ObscuredInt mOutBowlerId;
    /// <summary>
    /// Looks the bowler up again on every read, by the id that UpdateOutParameter stored.
    /// </summary>
    public Cricketer OutBowler
    {
        get
        {
            return mBattingLineupScriptRef.pGamePlay.pBowlingTeam.GetCricketer(mOutBowlerId);
        }
    }
    /// <summary>
    /// Written only when UpdateOutParameter gets a fielder id other than -1; otherwise it keeps its
    /// earlier value.
    /// </summary>
    private ObscuredInt mOutAssociateFielderId;
    public Cricketer OutAssociateFielder
    {
        get
        {
            return mBattingLineupScriptRef.pGamePlay.pBowlingTeam.GetCricketer(mOutAssociateFielderId);
        }
    }

    private ObscuredBool mIsOnField;
    public ObscuredBool IsOnField
    {
        get
        {
            return mIsOnField;
        }
        set
        {
            mIsOnField = value;
        }
    }

    //================= Updating

    public ObscuredFloat GetStrikeRate()
    {
        // Returns 0 when either count is zero, and the Ball check keeps the division below from
        // running on zero.
        if (this.Run == 0 || this.Ball == 0)
            return 0.0f;

        // Runs per hundred balls, rounded to two places: 37 runs off 24 balls gives 3700 / 24 =
        // 154.1666, returned as 154.17.
        return (float)System.Math.Round(((float)(this.Run * 100) / (float)this.Ball), 2);
    }

    public void UpdateBatsmanStats(BallResultParameterStruct currBallResultparameter_, out int ScoreEvent)
    {
        // The out parameter has to be assigned on every path; it stays 0 unless FnScoreEvent sets
        // it.
        ScoreEvent = 0;

        if (currBallResultparameter_._IsValidBall == true)
        {
            this.Ball++;

            if (currBallResultparameter_._IsMissed == true)
                mMissedBall++;

            if (currBallResultparameter_._IsPowerShot == true)
                mPowerShots++;
        }
        else if (currBallResultparameter_._Run > 0 && currBallResultparameter_._IsByesRun == false)
        {
            // A delivery with _IsValidBall false still counts as faced when it produced runs not
            // flagged _IsByesRun, and leg byes are included here; with no runs it adds nothing to
            // Ball.
            this.Ball++;
        }

        if (currBallResultparameter_._IsValidBall == true)
        {
            // Runs go to the batter only on a ball with _IsValidBall that is neither bye nor leg
            // bye, so runs off other deliveries never reach mRun.
            if (currBallResultparameter_._IsLegByeRun == false && currBallResultparameter_._IsByesRun == false)
            {
                // FnScoreEvent gets mRun before this ball's runs are added, so it sees the old
                // total together with the struct holding the new runs; reversing these two lines
                // would pass the updated total instead.
                ScoreCard.FnScoreEvent(mRun, currBallResultparameter_, out ScoreEvent);
                this.mRun += currBallResultparameter_._Run;
            }
        }

        // Boundaries are counted from their own flags alone, whatever _IsValidBall and the bye
        // flags say.
        if (currBallResultparameter_._IsFour == true)
            Fours++;
        if (currBallResultparameter_._IsSix == true)
            Sixs++;

        // Resets the text to "not out" after every ball while IsOnField is true, and IsOnField
        // stays true after a dismissal, so UpdateOutParameter must run after this method or its
        // dismissal text is overwritten.
        if (IsOnField == true)
        {
            mOutStatus = "not out";
        }
    }

    public void UpdateOutParameter(BallResultParameterStruct currBallResultparameter_, int aOutAssociateBowlerId, int aOutAssociateFielderId = -1)
    {
        // Nothing in this class ever clears mIsOut once it is set.
        if (currBallResultparameter_._Isout == true)
            mIsOut = true;

        if (currBallResultparameter_._Isout == true)
        {
            this.mOutresult = currBallResultparameter_._Outresult;

            this.mOutBowlerId = aOutAssociateBowlerId;

            // A value of -1 means no fielder was given; the earlier id is kept, and the CATCH
            // branch below compares it with the bowler id.
            if (aOutAssociateFielderId != -1)
            {
                this.mOutAssociateFielderId = aOutAssociateFielderId;
            }
        }

        // The dismissal text is built only while the batter is still marked on field.
        if (IsOnField == true && currBallResultparameter_._Isout == true)
        {
            switch (currBallResultparameter_._Outresult)
            {
                case BatsMan.OutResult.BOWLED:
                    {
                        mOutStatus = "b " + OutBowler._Name;
                    }
                    break;

                case BatsMan.OutResult.CATCH:
                    {
                        // A fielder id equal to the bowler id gives "c & b " plus the bowler's
                        // name; any other fielder gives "c ", the fielder's name, " b ", then the
                        // bowler's name.
                        if (mOutBowlerId == mOutAssociateFielderId)
                        {
                            mOutStatus = "c & b " + OutBowler._Name;
                        }
                        else
                        {
                            mOutStatus = "c " + OutAssociateFielder._Name + " b " + OutBowler._Name;
                        }
                    }
                    break;
                case BatsMan.OutResult.LBW:
                    {
                        mOutStatus = "lbw b " + OutBowler._Name;
                    }
                    break;
                case BatsMan.OutResult.RUNOUT:
                    {
                        // A run out names only the fielder, although the bowler id is still stored
                        // above.
                        mOutStatus = "run out (" + OutAssociateFielder._Name + ")";
                    }
                    break;
            }
        }

        // These are copied from the team score on every call, whether or not _Isout is set, so
        // they hold the score at the most recent call.
        this.mFallOfWicket = mBattingLineupScriptRef.pGamePlay.pScoreCardData.pScore.Wicket;
        this.mFallOfRun = mBattingLineupScriptRef.pGamePlay.pScoreCardData.pScore.Run;
    }

    /// <summary>
    /// Holds a single space until a ball or a dismissal updates it.
    /// </summary>
    private string mOutStatus = " ";

    public string MOutStatus
    {
        get
        {
            return mOutStatus;
        }
        set
        {
            this.mOutStatus = value;
        }
    }

    /// <summary>
    /// Read-only from outside; only UpdateOutParameter writes it, along with mFallOfRun.
    /// </summary>
    private ObscuredInt mFallOfWicket;
    public ObscuredInt pFallOfWicket
    {
        get
        {
            return mFallOfWicket;
        }
    }

    private ObscuredInt mFallOfRun;
    public ObscuredInt pFallOfRun
    {
        get
        {
            return mFallOfRun;
        }
    }


    private BattingLineup mBattingLineupScriptRef;
}
