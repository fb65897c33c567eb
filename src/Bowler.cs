/*
 * Keeps one bowler's figures: legal balls, runs conceded, wides, no-balls, wickets, maidens, extra
 * balls and runs, and runs in the current over. SetBowlerParameter takes each delivery's
 * BallResultParameterStruct and updates every counter in one pass. InitBowlerParameter clears only
 * the current-over runs; BowlingLineup's GetNextBowler calls it each time it selects a bowler, and
 * the maiden check depends on that reset. GetEconomyRate and GetTotalOver work out display figures
 * from the legal ball count.
 */
using UnityEngine;
using System;

using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class Bowler
{
    // To Check which bowler is wicket keeper Index to skip this index
    public ObscuredInt _IndexTeam;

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

    private ObscuredInt mWide;
    public ObscuredInt Wide
    {
        get
        {
            return mWide;
        }
        set
        {
            mWide = value;
        }
    }

    private ObscuredInt mWicket;
    public ObscuredInt Wicket
    {
        get
        {
            return mWicket;
        }
        set
        {
            mWicket = value;
        }
    }

    private ObscuredInt mNoBall;
    public ObscuredInt NoBall
    {
        get
        {
            return mNoBall;
        }
        set
        {
            mNoBall = value;
        }
    }

    private ObscuredInt mMadenOver;
    public ObscuredInt MadenOver
    {
        get
        {
            return mMadenOver;
        }
        set
        {
            mMadenOver = value;
        }
    }

    private ObscuredInt mExtraBall;
    public ObscuredInt ExtraBall
    {
        get
        {
            return mExtraBall;
        }
        set
        {
            mExtraBall = value;
        }
    }

    private ObscuredInt mExtraRun;
    public ObscuredInt ExtraRun
    {
        get
        {
            return mExtraRun;
        }
        set
        {
            mExtraRun = value;
        }
    }

    private ObscuredInt mCurrentOverRun;
    public ObscuredInt CurrentOverRun
    {
        get
        {
            return mCurrentOverRun;
        }
        set
        {
            mCurrentOverRun = value;
        }
    }
    /// <summary>
    /// Runs per six legal balls, rounded to two places: 27 runs off 20 balls is 27 / 20 * 6 = 8.1,
    /// returned as 8.10. Returns 0 before the first legal ball.
    /// </summary>
    public ObscuredFloat GetEconomyRate()
    {
        if (this.Ball == 0)
            return 0.0f;

        return (float)Math.Round(((float)this.Run / (float)this.Ball) * 6.0f, 2);
    }

    /// <summary>
    /// Splits the legal ball count into whole overs, which are returned, and leftover balls, placed
    /// in aBalls: 23 balls gives 3 and 5.
    /// </summary>
    public ObscuredInt GetTotalOver(out int aBalls)
    {
        aBalls = mBall % 6;
        return (ObscuredInt)(mBall / 6);
    }

    public void SetBowlerParameter(BallResultParameterStruct currBallResultparameter_)
    {
        // Validball
        if (currBallResultparameter_._IsValidBall == true)
        {
            // Only deliveries with _IsValidBall advance mBall.
            mBall++;
        }

        // Run
        if (currBallResultparameter_._IsValidBall == true)
        {
            if (currBallResultparameter_._IsByesRun == false && currBallResultparameter_._IsLegByeRun == false)
            {
                mRun += (int)currBallResultparameter_._Run;
            }
        }
        else
        {
            // Off a delivery with _IsValidBall false every run is charged, byes included, and the
            // wide or no-ball flag below adds one more: a wide with 2 runs adds 3 to mRun.
            mRun += (int)currBallResultparameter_._Run;
        }

        // wide run. wide run calc also.
        if (currBallResultparameter_._IsWide == true)
        {
            mRun += 1;
        }

        // noball run. noball run calc also.
        if (currBallResultparameter_._IsNoBall == true)
        {
            mRun += 1;
        }

        // Wide
        if (currBallResultparameter_._IsWide == true)
        {
            mWide++;
        }

        // Wicket
        if (currBallResultparameter_._Isout == true && currBallResultparameter_._Outresult != BatsMan.OutResult.RUNOUT)
        {
            // Run outs are not credited to the bowler; every other dismissal type is.
            mWicket++;
        }

        // Noball
        if (currBallResultparameter_._IsNoBall == true)
        {
            mNoBall++;
        }

        // extra ball
        if (currBallResultparameter_._IsNoBall == true || currBallResultparameter_._IsWide == true)
        {
            // A delivery flagged both wide and no-ball counts once here, yet it adds to both mWide
            // and mNoBall and adds 2 to mRun.
            mExtraBall++;
        }

        // extra run
        if (currBallResultparameter_._IsValidBall == false)
        {
            // Extras are added only when _IsValidBall is false; the wide with 2 runs above adds 1
            // + 2 = 3.
            if (currBallResultparameter_._IsWide == true || currBallResultparameter_._IsNoBall == true)
            {
                mExtraRun += 1; // For Wide or No Ball Extra unit
                mExtraRun += (int)currBallResultparameter_._Run;    // Extra Run added with wide / noball
            }
        }

        // Update the Current Over Run Paramater
        if (currBallResultparameter_._IsValidBall == true)
        {
            if (currBallResultparameter_._IsByesRun == false && currBallResultparameter_._IsLegByeRun == false)
            {
                // mCurrentOverRun gets the same additions as mRun, so it equals the runs conceded
                // since the last InitBowlerParameter call.
                mCurrentOverRun += (int)currBallResultparameter_._Run;
            }
        }
        else
        {
            mCurrentOverRun += (int)currBallResultparameter_._Run;
        }

        if (currBallResultparameter_._IsWide == true)
        {
            mCurrentOverRun += 1;
        }

        // noball run. noball run calc also.
        if (currBallResultparameter_._IsNoBall == true)
        {
            mCurrentOverRun += 1;
        }

        // A maiden is counted when a legal ball brings mBall to a multiple of six with no runs
        // conceded since the last reset, which matches a real over only if the reset came at the
        // over's start. Example: a reset before ball 7, then balls 7 to 12 with no runs, brings
        // mBall to 12 and adds one maiden.
        if (mBall > 0 && mBall % 6 == 0 && currBallResultparameter_._IsValidBall == true && mCurrentOverRun == 0)
        {
            mMadenOver++;
        }
    }

    public void InitBowlerParameter()
    {
        mCurrentOverRun = 0;
    }
}
