/*
 * Keeps a bowling side's running score one delivery at a time. Matchscore.UpdateScore takes each
 * BallResultParameterStruct and adds its runs, plus one penalty run for a wide or no-ball, to the
 * total and the extras. It also counts legal balls and wickets, records the total at each
 * dismissal and asks ScoreCard for the score and ball events. Each delivery is then handed to the
 * latest CurrentOver, which sorts it into a BallResultType and keeps its runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class CurrentOver
{
	public enum BallResultType
	{
		NORMALBALL,
		LEGBYE,
		BYE,
		WIDE,
		NOBALL,
		WIDELEGBYE,
		WIDEBYE,
		NOBALLLEGBYE,
		NOBALLBYE,
		WICKET,
		NOBALLRUNOUT,
		WIDERUNOUT

	}

	/// <summary>
	/// Counts only legal deliveries. Matchscore starts a new over when this reaches six.
	/// </summary>
	public int _ValidBallCount;
	/// <summary>
	/// Parallel to _ListBallRun: the same index refers to the same delivery.
	/// </summary>
	public List<BallResultType> _ListBall = new List<BallResultType> ();
	public List<int> _ListBallRun = new List<int>();


	public CurrentOver ()
	{
		_ValidBallCount = 0;
	}

	/// <summary>
	/// Walks the over backwards and returns false at the first delivery that is not a wicket. So it
	/// is true only when the over holds exactly two deliveries and both are wickets: [WICKET,
	/// WICKET] is true, [NORMALBALL, WICKET, WICKET] is false.
	/// </summary>
	public bool OnHattrick()
	{
		int aWicketNumber = 0;
		if (_ListBall.Count> 1) {

			for (int i = _ListBall.Count-1; i >= 0; i--) {
				if (_ListBall[i]== BallResultType.WICKET) {
					aWicketNumber ++;
				} else {
					return false;
				}
			}
			if (aWicketNumber == 2) {
				return true;
			}
		} 
		return false;
	}

	/// <summary>
	/// On a legal ball, byes override leg byes when both flags are set. On an illegal ball, the
	/// no-ball check runs after the wide check, so a no-ball type wins if both flags are set.
	/// </summary>
	public void UpdateCurrentOverParameter (BallResultParameterStruct currBallResultparameter_)
	{
		if (currBallResultparameter_._IsValidBall) {
			_ValidBallCount ++;
		}

		int aBallRun = (int)currBallResultparameter_._Run;
		float aBallSpeed = (float)currBallResultparameter_._BallSpeed;
		// Stays BYE for an illegal ball that is flagged as neither wide nor no-ball.
		BallResultType currBallresultType = BallResultType.BYE;

		if (currBallResultparameter_._IsValidBall) {
			if (currBallResultparameter_._Isout) { 								// for wikcet
				currBallresultType = BallResultType.WICKET;
			} else {
				
				if (currBallResultparameter_._IsLegByeRun) {
					currBallresultType = BallResultType.LEGBYE;
				}
				if (currBallResultparameter_._IsByesRun) {
					currBallresultType = BallResultType.BYE;
				}
				if (!currBallResultparameter_._IsLegByeRun && !currBallResultparameter_._IsByesRun) {
					currBallresultType = BallResultType.NORMALBALL;
				}
			}
		} else {
			if (currBallResultparameter_._IsWide) {
				if (currBallResultparameter_._Isout) {
					currBallresultType = BallResultType.WIDERUNOUT;
				} else if (currBallResultparameter_._IsLegByeRun) {
					currBallresultType = BallResultType.WIDELEGBYE;
				} else if (currBallResultparameter_._IsByesRun) {
					currBallresultType = BallResultType.WIDEBYE;
				} else {
					currBallresultType = BallResultType.WIDE;
				}
			}
			if (currBallResultparameter_._IsNoBall) {
				if (currBallResultparameter_._Isout) {
					currBallresultType = BallResultType.NOBALLRUNOUT;
				} else if (currBallResultparameter_._IsLegByeRun) {
					currBallresultType = BallResultType.NOBALLLEGBYE;
				} else if (currBallResultparameter_._IsByesRun) {
					currBallresultType = BallResultType.NOBALLBYE;
				} else {
					currBallresultType = BallResultType.NOBALL;
				}
			}
		}

		_ListBall.Add (currBallresultType);
		_ListBallRun.Add((int)currBallResultparameter_._Run);
	}
}
[System.Serializable]
public class Matchscore
{
	ObscuredInt mBall, mMissedBall;
	public ObscuredInt Ball { get{ return mBall;} set{mBall = value; }}
	public ObscuredInt MissedBall { get{ return mMissedBall;} set{mMissedBall = value; }}

	ObscuredInt mRun ;
	public ObscuredInt Run { get{ return mRun;} set{mRun = value; }}

	ObscuredInt mExtra ;
	public ObscuredInt Extra { get{ return mExtra;} set{mExtra = value; }}

	List<CurrentOver> mOverDataList = new List<CurrentOver>();
	public List<CurrentOver> OverDataList { get{ return mOverDataList;} set{mOverDataList = value; }}

	ObscuredInt mWicket ;
	public ObscuredInt Wicket { get{ return mWicket;} set{mWicket = value; }}

	List<int> mFallOfWicketList = new List<int> ();
	public List<int> FallOfWicketList { get{ return mFallOfWicketList;} set{mFallOfWicketList = value; }}

	public Matchscore ()
	{
	}

	/// <summary>
	/// Example: a wide with _Run 2 marked as leg byes adds 3 to the total and 3 to the extras (1
	/// for the wide plus 2), and adds no legal ball.
	/// </summary>
	public ScoreCard.ScoreEvent UpdateScore (BallResultParameterStruct currBallResultparameter_, out int aScoreEvent, out int aBallEvent)	//updating the score on the basis of the current parameters
	{
		aScoreEvent = 0;
		if (currBallResultparameter_._IsValidBall) {					// sum of the ball conceded
			mBall ++;
		}													

		// Taken before any runs are added so that FnScoreEvent can compare the old total with the
		// new one.
		int aOldRun = (int)mRun;

		mRun = (int)mRun + (int)currBallResultparameter_._Run;			// sum of the run conceded

		if (currBallResultparameter_._IsWide) {		
			mRun = (int)mRun + 1;
		}													// if wide occurs then increase the total run by 1

		if (currBallResultparameter_._IsNoBall) {
			mRun = (int)mRun + 1;
		}

		if (currBallResultparameter_._IsWide) {			
			mExtra = (int)mExtra + 1;
		}	// up wide count by 1 for the wide

		if (currBallResultparameter_._IsNoBall) {				
			mExtra = (int)mExtra + 1;
		}	// up nobball count by 1 for the no ball

		if (currBallResultparameter_._IsByesRun || currBallResultparameter_._IsLegByeRun) {
			mExtra = (int)mExtra + (int)currBallResultparameter_._Run;
		}

		ScoreCard.FnScoreEvent (aOldRun, currBallResultparameter_, out aScoreEvent);
		ScoreCard.ScoreEvent aBallResult = ScoreCard.FnBallResultEvent (currBallResultparameter_, out aBallEvent);

		// The rollover check runs before the delivery is added. The sixth legal ball therefore
		// stays in its over, and the next delivery, even a wide, opens a new over.
		if (mOverDataList.Count == 0)
		{
			mOverDataList.Add (new CurrentOver());
		}
		else if (mOverDataList[mOverDataList.Count-1]._ValidBallCount == 6)
		{
			mOverDataList.Add (new CurrentOver());
		}
		mOverDataList[mOverDataList.Count-1].UpdateCurrentOverParameter (currBallResultparameter_);

		if (currBallResultparameter_._Isout) {							// sum of the  wicket credited to the pacer
			mWicket ++;
		}

		if (currBallResultparameter_._Isout) {
			// Stores the total after this delivery's runs, so any runs scored on the dismissal
			// ball are included.
			FallOfWicketList.Add ((int)mRun);
		}

		return aBallResult;
	}

	/// <summary>
	/// Creates an empty over when the list is empty so a caller always gets an object. It does not
	/// roll over at six legal balls, so after a completed over it returns that full over.
	/// </summary>
	public CurrentOver GetCurrentOver ()
	{
		if (mOverDataList.Count == 0)
		{
			mOverDataList.Add (new CurrentOver());
		}
		return mOverDataList [mOverDataList.Count - 1];
	}
}
