/*
 * Turns one delivery's run state and out state from the core engine into obscured result fields
 * (anti-cheat types). UpdateResult clears every field through Reset, then sets the run count, the
 * boundary, wide and validity flags, the missed and power-shot flags, and any dismissal.
 */
using UnityEngine;
using static BatsMan;
using CodeStage.AntiCheat.ObscuredTypes;

public struct BallResultParameterStruct
{
	public ObscuredBool		_IsValidBall;
	public ObscuredInt 		_Run;
	public ObscuredBool		_Isout;
	public OutResult		_Outresult;
	public ObscuredBool		_IsNoBall;
	public ObscuredBool		_IsWide;
	public ObscuredBool		_IsByesRun;
	public ObscuredBool		_IsLegByeRun;
	public ObscuredBool		_IsSix;
	public ObscuredBool		_IsFour;
	public ObscuredFloat	_BallSpeed;
	public ObscuredInt		_ThisBallRun;
	public ObscuredBool 	_IsPowerShot;
	public ObscuredBool		_IsMissed;

	private void Reset()
	{	
		_IsValidBall = false;
		_Run = 0;
		_Isout = false;
		_Outresult = OutResult.NOT_OUT;
		_IsNoBall = false;
		_IsWide = false;
		_IsByesRun = false;
		_IsLegByeRun = false;
		_IsSix = false;
		_IsFour = false;
		_BallSpeed = 0.0f;
		_ThisBallRun = 0;
		_IsPowerShot = false;
		_IsMissed = false;
	}
	
	public void UpdateResult(int aThisBallRun, CoreEngineInterfaceScript.CEI_RUNSTATE aCurrRunState, CoreEngineInterfaceScript.CEI_OUTSTATE aCurrOutState, bool aPowerShot, bool aIsMissed)
	{
		// Reset runs first so nothing from an earlier delivery survives; any state not matched
		// below keeps its zero or false value.
		Reset();

		_ThisBallRun = aThisBallRun;
		
		// check if it is a valid ball logically

		if(aCurrRunState != CoreEngineInterfaceScript.CEI_RUNSTATE.RUNSTATE_WIDE)
		{
			// Every run state except a wide, including no run at all, counts as a legal delivery.
			_IsValidBall = true;
		}
			
		
		if(aCurrRunState == CoreEngineInterfaceScript.CEI_RUNSTATE.ONERUN)
		{
			_Run = 1;
		}
		
		
		if(aCurrRunState == CoreEngineInterfaceScript.CEI_RUNSTATE.TWORUNS)
		{
			_Run = 2;
		}
		
		if(aCurrRunState == CoreEngineInterfaceScript.CEI_RUNSTATE.THREERUNS)
		{
			_Run = 3;
		}
		
		if(aCurrRunState == CoreEngineInterfaceScript.CEI_RUNSTATE.FOURRUNS) 
		{ 
			_IsFour = true; 
			_Run = 4;
		}
		
		if(aCurrRunState == CoreEngineInterfaceScript.CEI_RUNSTATE.FIVERUNS)
		{
			_Run = 5;
		}
		
		if(aCurrRunState == CoreEngineInterfaceScript.CEI_RUNSTATE.SIXRUNS) 
		{ 
			_IsSix = true; 
			_Run = 6;
		}

		// Four runs taken by running give _Run 4 without setting _IsFour, unlike FOURRUNS above.
		if(aCurrRunState == CoreEngineInterfaceScript.CEI_RUNSTATE.FOURRUNSRUNNING)
		{
			_Run = 4;
		}
		
		if(aCurrRunState == CoreEngineInterfaceScript.CEI_RUNSTATE.FIVERUNSRUNNING)
		{
			_Run = 5;
		}

		if(_IsValidBall)
		{
			// A miss is recorded only on a legal ball, so a wide never carries it.
			_IsMissed = aIsMissed;
		}

		if(_IsValidBall && !_IsMissed)
		{
			// A power shot needs a legal ball that was not missed.
			_IsPowerShot = aPowerShot;
		}

		if(aCurrRunState == CoreEngineInterfaceScript.CEI_RUNSTATE.RUNSTATE_WIDE)
		{
			_IsWide = true;
		}
		
		
		// Out states are checked apart from the run state, so a wide can still carry a dismissal.
		if(aCurrOutState == CoreEngineInterfaceScript.CEI_OUTSTATE.OUTBOWLED) 
		{ 
			_Isout = true; 
			_Outresult = OutResult.BOWLED;
		}
		
		if(aCurrOutState == CoreEngineInterfaceScript.CEI_OUTSTATE.OUTCATCH)
		{
			_Isout = true;
			_Outresult = OutResult.CATCH;
		}	   
		
		if(aCurrOutState == CoreEngineInterfaceScript.CEI_OUTSTATE.OUTRUNOUT)
		{
			
			// A run out replaces the run count from the run state with the raw aThisBallRun:
			// TWORUNS with aThisBallRun 1 ends with _Run 1.
			_Run = _ThisBallRun;
			_Isout = true;
			_Outresult = OutResult.RUNOUT;
		}

		if(aCurrOutState == CoreEngineInterfaceScript.CEI_OUTSTATE.LBWOUT)
		{
			_Isout = true;
			_Outresult = OutResult.LBW;
		}
	}
}
