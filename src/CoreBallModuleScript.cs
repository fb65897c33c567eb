/*
 * Decides whether a reported dismissal stands for the current delivery and drives the engine's
 * game, out and umpire states to match. Every report arrives through setOutStatus. While the
 * engine is in BALLRELEASE, stumping and bowled reports are handled directly. Other reports are
 * judged from ball-physics flags and the striker's root-bone z against GamePlayData thresholds,
 * ending as a run-out, a not-out, a third-umpire review or bowled. The checkForOutOnce latch is
 * re-armed by setStartBowlingStatus and cleared once a verdict is final, and several outcomes are
 * applied after a LeanTween delay so the appeal animation and commentary come first.
 */
using UnityEngine;

public class CoreBallModuleScript : MonoBehaviour
{

	public GameObject coreEngineInterfaceObj;
	public GameObject ballPhysicsObj;
	public RunScript runningScript;
	/// <summary>
	/// Holds the last status passed to setOutStatus; resetOutStatus clears it.
	/// </summary>
	bool outStatus;
	/// <summary>
	/// Latch for one verdict per delivery: setStartBowlingStatus sets it true. While it is false,
	/// every path through setOutStatus returns without acting, apart from storing outStatus.
	/// </summary>
	bool checkForOutOnce=true;

	// Use this for initialization
	void Start ()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Passes the throw parameters unchanged to ballphysicsScript; no state in this class changes.
	/// </summary>
	public void throwBall (Vector3 _force, float _bounce, float _windF,float _spinF,float _swingF)
	{
		ballPhysicsObj.GetComponent<ballphysicsScript> ().throwBall (_force, _bounce, _windF, _spinF, _swingF);
	}


	public void resetOutStatus ()
	{
		outStatus = false;
	}

	/// <summary>
	/// _status is only stored. The verdict comes from the engine state, _outType, the ball-physics
	/// flags and the striker's position, taken in three stages: stumping and bowled during
	/// BALLRELEASE, then the latch and state guard, then run-out or bowled judgement.
	/// </summary>
	public void setOutStatus (bool _status, CoreEngineInterfaceScript.CEI_OUTSTATE _outType)
	{

		outStatus = _status;
		CoreEngineInterfaceScript _cei = coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript> ();
		// Only in BALLRELEASE are stumping and bowled handled here; any other _outType in this
		// state falls through to the guard and run-out checks below.
		if (_cei.CEI_GetGAMESTATE () == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE) {

            if (_outType == CoreEngineInterfaceScript.CEI_OUTSTATE.STUMPINGOUT) {
				// Stumping is decided once per delivery, like bowled.
				if (!checkForOutOnce) {
					return;
				}
				// Cleared before the keeper check, so a failed stumping appeal also uses up the
				// delivery's single verdict.
				checkForOutOnce = false;

                // The keeper's makeBatsmanOut decides the verdict. Commentary fires at once, while
                // the out state, appeal animation and umpire decision follow 0.7 seconds later.
                if (_cei.WicketKeeper.GetComponent<WicketKeeperScript>().makeBatsmanOut) {

					if (_cei.myCommentaryDelegate != null) {
						_cei.myCommentaryDelegate.Invoke (CoreEngineInterfaceScript.TriggerCommentaryType.OUT_STUMPING, 0);
					}


					LeanTween.delayedCall (0.7f, () => {

	                    _cei.setCEIOutState(_outType);
	                    
	                    _cei.coreFieldingScriptRef.PlayRunOutAppealAnim();
	    				_cei.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE);
	    				_cei.CEI_SetUmpireInternalState (CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_OUT);

					});
	            }
	            else
	            {
					// A not-out stumping still plays the appeal and moves to the umpire with
					// UMPIRE_NOT_OUT; the out state is left as it was.
					LeanTween.delayedCall (0.7f, () => {
						_cei.coreFieldingScriptRef.PlayRunOutAppealAnim();
						
						_cei.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE);
						_cei.CEI_SetUmpireInternalState (CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_NOT_OUT);
					});

	            }
            
				// Stumping reports never go on to the run-out logic below.
				return;
			} else if (_outType == CoreEngineInterfaceScript.CEI_OUTSTATE.OUTBOWLED) {
				// A second bowled report in the same delivery finds the latch cleared and does
				// nothing beyond returning.
				if (checkForOutOnce) {
					Debug.Log ("CoreBalModule Set Bowled");
					_cei.CoreBowlingObj.GetComponent<CoreBowlingScript> ().GetBowlerObj ().GetComponent<Animator> ().SetBool ("celebration_bowling", true);
					_cei.CoreBowlingObj.GetComponent<CoreBowlingScript> ().playRegretAnim = false;
					_cei.coreFieldingScriptRef.PlayCelebrateAnimAllFielders (_cei.CEI_GetBowlerId ());
					runningScript.doOnceCheckBowled = false;

					checkForOutOnce = false;

					// Unlike stumping, bowled sets its game and out states immediately instead of
					// after a delay.
					_cei.setCEIGameState (CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLEDOUT);
					
					_cei.setCEIOutState (_outType);
					_cei.CEI_setBowledStatus (true);

					if (_cei.myCommentaryDelegate != null) {
						_cei.myCommentaryDelegate.Invoke (CoreEngineInterfaceScript.TriggerCommentaryType.OUT_BOWLED, 0);
					}
					Debug.Log ("CoreBallMod Bowled");

                    if (_cei.WicketKeeper.GetComponent<WicketKeeperScript>().isSpinBall)
                    {
                        _cei.WicketKeeper.GetComponent<WicketKeeperScript>().playWicketAnim(0);
                    }
                    else
                    {
                        _cei.WicketKeeper.GetComponent<WicketKeeperScript>().playWicketAnim(1);
                    }
				} 
				return;
			}

		}



		// Guard for every call that gets this far. Nothing happens once the delivery is decided,
		// while the engine is in BOWLERRUN, or before RunScript reports runStarted.
		if(!checkForOutOnce || coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript>().CEI_GetGAMESTATE()== CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLERRUN || !runningScript.runStarted ){
			return;
		}
		// A run-out is judged only when the ball is in the keeper's hand or has hit the stumps
		// directly. Otherwise the final else treats the report as bowled.
		if (ballPhysicsObj.GetComponent<ballphysicsScript> ().attachedToWKHand || ballPhysicsObj.GetComponent<ballphysicsScript> ().directHitWicket ) {
			if (coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript> ().getMultiplayerMode ()) {

                // Multiplayer settles the run-out at once, with no appeal, commentary or delay.
                // The striker is safe if z is below _WicketKeeperEndSafeZ or above
                // _NonStrikerEndSafeZ, so the out zone is the strip between them; with limits of 2
                // and 18, z 10 is out and z 1 is safe. In the safe case the latch stays set, so a
                // later call in the same delivery is judged again.
                if(runningScript.strikerRootBone.transform.position.z < GamePlayData.Instance._GamePlayParams._WicketKeeperEndSafeZ || runningScript.strikerRootBone.transform.position.z > GamePlayData.Instance._GamePlayParams._NonStrikerEndSafeZ)
                {
                    //Not Out
                    ballPhysicsObj.GetComponent<ballphysicsScript> ().notOut=true;

                }else{

				    ballPhysicsObj.GetComponent<ballphysicsScript> ().notOut=false;
                    coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript>().setCEIOutState(CoreEngineInterfaceScript.CEI_OUTSTATE.OUTRUNOUT);
                    ballPhysicsObj.GetComponent<ballphysicsScript>().runOut = true;

                    Debug.Log("MULTIPLYER MODE OUT " + runningScript.strikerRootBone.transform.position.z);


                    coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript>().setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE);
                    coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript>().CEI_SetUmpireInternalState(CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_OUT);

                    ballPhysicsObj.GetComponent<ballphysicsScript>().attachedToWKHand = false;
				    ballPhysicsObj.GetComponent<ballphysicsScript> ().directHitWicket = false;
                    coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript> ().WicketKeeper.GetComponent<WicketKeeperScript> ().dontShowReplay = true;

                    checkForOutOnce = false;
                }
			}else{
				// A direct hit plays the current fielder's directhitappeal animation before the
				// position test, so it plays whether or not the striker is out.
				if (ballPhysicsObj.GetComponent<ballphysicsScript> ().directHitWicket) {
					_cei.coreFieldingScriptRef.fielders[_cei.coreFieldingScriptRef.getFielderId()].GetComponent<Animator>().SetBool("directhitappeal",true);
					Debug.Log ("DIRECT HIT " +runningScript.strikerRootBone.transform.position.z + "Bowlers End "+_cei.WicketKeeper.GetComponent<WicketKeeperScript> ().atBowlerEnd);

                    // Same safe-line test as multiplayer; the not-out case again leaves the latch
                    // set.
                    if(runningScript.strikerRootBone.transform.position.z < GamePlayData.Instance._GamePlayParams._WicketKeeperEndSafeZ || runningScript.strikerRootBone.transform.position.z > GamePlayData.Instance._GamePlayParams._NonStrikerEndSafeZ)
                    {
                        //Not Out
                        ballPhysicsObj.GetComponent<ballphysicsScript> ().notOut=true;
                        ballPhysicsObj.GetComponent<ballphysicsScript> ().runOut = false;
                   }else{

                        // Records the end of the run-out from the keeper's atBowlerEnd flag.
                        if (_cei.WicketKeeper.GetComponent<WicketKeeperScript> ().atBowlerEnd) {
                            _cei.CEI_SetPlayerRunOutBowlerEnd (true);
						} else {
							_cei.CEI_SetPlayerRunOutBowlerEnd (false);
						}

						// Both branches play the same run-out appeal animation.
						if (coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript> ().WicketKeeper.GetComponent<WicketKeeperScript> ().atKeepersEnd) {
                            
                            coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript>().coreFieldingScriptRef.PlayRunOutAppealAnim();
                        } else {

                            coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript>().coreFieldingScriptRef.PlayRunOutAppealAnim();
                        }

                        // The out player ID and oneSecDelayOn are set now, but the out state,
                        // runOut flag and umpire decision only land in the callback one second
                        // later. checkForOutOnce stays true until that callback runs.
                        runningScript.setOutPlayerID();

                        ballPhysicsObj.GetComponent<ballphysicsScript> ().oneSecDelayOn = true;
						if (_cei.myCommentaryDelegate != null) {
							_cei.myCommentaryDelegate.Invoke (CoreEngineInterfaceScript.TriggerCommentaryType.OUT_RUNOUT, 0);
						}
                        LeanTween.delayedCall(1.0f,()=>{

                    		coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript>().setCEIOutState(CoreEngineInterfaceScript.CEI_OUTSTATE.OUTRUNOUT);
		                    ballPhysicsObj.GetComponent<ballphysicsScript>().runOut = true;

		                    coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript>().setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE);
		                    coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript>().CEI_SetUmpireInternalState(CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_OUT);

		                    ballPhysicsObj.GetComponent<ballphysicsScript>().attachedToWKHand = false;
		                    coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript> ().WicketKeeper.GetComponent<WicketKeeperScript> ().dontShowReplay = true;
		                    checkForOutOnce = false;
		        		});
		            }
        		

				} else {


                    // && binds tighter than ||, so this is true when z lies strictly inside either
                    // third-umpire band: the keeper-end band or the non-striker-end band. Such
                    // close calls go to the third umpire instead of an immediate verdict.
                    if(runningScript.strikerRootBone.transform.position.z < GamePlayData.Instance._GamePlayParams._WicketKeeperEndThridUmpireMaxZ && runningScript.strikerRootBone.transform.position.z > GamePlayData.Instance._GamePlayParams._WicketKeeperEndThridUmpireMinZ||runningScript.strikerRootBone.transform.position.z>GamePlayData.Instance._GamePlayParams._NonStrikerEndThridUmpireMinZ && runningScript.strikerRootBone.transform.position.z < GamePlayData.Instance._GamePlayParams._NonStrikerEndThridUmpireMaxZ)
                    {
                        //OUt to Third Umpire

                        if (coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript> ().WicketKeeper.GetComponent<WicketKeeperScript> ().atKeepersEnd) {
                            
                            coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript>().coreFieldingScriptRef.PlayRunOutAppealAnim();
                        } else {

                            coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript>().coreFieldingScriptRef.PlayRunOutAppealAnim();
                        }

                        // The verdict is still computed here with the usual safe-line test and
                        // stored as runOut and notOut on ballphysicsScript. It is therefore fixed
                        // before the third-umpire state is entered.
                        if(runningScript.strikerRootBone.transform.position.z < GamePlayData.Instance._GamePlayParams._WicketKeeperEndSafeZ || runningScript.strikerRootBone.transform.position.z > GamePlayData.Instance._GamePlayParams._NonStrikerEndSafeZ)
                        {
                            //Not Out
                            ballPhysicsObj.GetComponent<ballphysicsScript> ().notOut=true;
                            ballPhysicsObj.GetComponent<ballphysicsScript> ().runOut = false;
                        }else{
                            if(_cei.WicketKeeper.GetComponent<WicketKeeperScript>().atBowlerEnd){
                                _cei.CEI_SetPlayerRunOutBowlerEnd(true);
                            }else{
                                 _cei.CEI_SetPlayerRunOutBowlerEnd(false);
                            }


                            ballPhysicsObj.GetComponent<ballphysicsScript> ().runOut = true;
                            ballPhysicsObj.GetComponent<ballphysicsScript> ().notOut=false;
                        }

                        Debug.Log("THIRD UMNPIRE" + runningScript.strikerRootBone.transform.position.z + " " + ballPhysicsObj.GetComponent<ballphysicsScript>().runOut + " " + ballPhysicsObj.GetComponent<ballphysicsScript>().notOut + " " + GamePlayData.Instance._GamePlayParams._WicketKeeperEndSafeZ + "Bowlers End "+_cei.WicketKeeper.GetComponent<WicketKeeperScript> ().atBowlerEnd);
                        runningScript.setOutPlayerID();
                        ballPhysicsObj.GetComponent<ballphysicsScript>().oneSecDelayOn = true;

                        // After one second the batting mirror is turned off and the umpire moves
                        // to UMPIRE_THIRD_UMPIRE with the third umpire enabled. No out state or
                        // commentary is set on this path.
                        LeanTween.delayedCall(1.0f,()=>{

		    				Debug.Log("THIRD UMPIRE SET MIRROR FALSE");
		    				_cei.CoreBattingObj.GetComponent<CoreBattingScript> ().SetMirror (false);

		                    coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript>().setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE);
		                    coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript>().CEI_SetUmpireInternalState(CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_THIRD_UMPIRE);

                            coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript>().CEI_setThirdUmpireOn(true);
		                    checkForOutOnce = false;
		        		});
                    }else if(runningScript.strikerRootBone.transform.position.z <= GamePlayData.Instance._GamePlayParams._WicketKeeperEndSafeZ || runningScript.strikerRootBone.transform.position.z >= GamePlayData.Instance._GamePlayParams._NonStrikerEndSafeZ){

                        // The striker is outside the bands and on the safe side. An appeal still
                        // plays when z is within 1.5 units of a safe line: if
                        // _WicketKeeperEndSafeZ were 2, z 1 draws an appeal and z 0 does not. No
                        // umpire state or notOut flag is set on this path.
                        if(runningScript.strikerRootBone.transform.position.z > GamePlayData.Instance._GamePlayParams._WicketKeeperEndSafeZ - 1.5f && runningScript.strikerRootBone.transform.position.z < GamePlayData.Instance._GamePlayParams._NonStrikerEndSafeZ + 1.5f){

                            if (coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript> ().WicketKeeper.GetComponent<WicketKeeperScript> ().atKeepersEnd) {
                            
                                coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript>().coreFieldingScriptRef.PlayRunOutAppealAnim();
                            } else {

                                coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript>().coreFieldingScriptRef.PlayRunOutAppealAnim();
                            }
                        }

                        // Clearing the latch makes this not-out verdict final for the delivery.
                        checkForOutOnce = false;
                        Debug.Log("NOT OUT " + runningScript.strikerRootBone.transform.position.z);
                    }else{
                        //OUT
                        Debug.Log("OUT " + runningScript.strikerRootBone.transform.position.z+"Bowlers End "+_cei.WicketKeeper.GetComponent<WicketKeeperScript> ().atBowlerEnd);
                        // The striker is between the safe lines and outside both third-umpire
                        // bands. This is handled like a direct-hit run-out: the end is recorded,
                        // commentary fires now, and the out and umpire states follow one second
                        // later.
                        if(_cei.WicketKeeper.GetComponent<WicketKeeperScript>().atBowlerEnd){
                        _cei.CEI_SetPlayerRunOutBowlerEnd(true);
                        }else{
                            _cei.CEI_SetPlayerRunOutBowlerEnd(false);
                        }

                        if (coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript> ().WicketKeeper.GetComponent<WicketKeeperScript> ().atKeepersEnd) {
                            
                            coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript>().coreFieldingScriptRef.PlayRunOutAppealAnim();
                        } else {

                            coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript>().coreFieldingScriptRef.PlayRunOutAppealAnim();
                        }

                        runningScript.setOutPlayerID();

                        ballPhysicsObj.GetComponent<ballphysicsScript> ().oneSecDelayOn = true;

						if (_cei.myCommentaryDelegate != null) {
							_cei.myCommentaryDelegate.Invoke (CoreEngineInterfaceScript.TriggerCommentaryType.OUT_RUNOUT, 0);
						}

                        LeanTween.delayedCall(1.0f,()=>{

		                    coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript>().setCEIOutState(CoreEngineInterfaceScript.CEI_OUTSTATE.OUTRUNOUT);
		                    ballPhysicsObj.GetComponent<ballphysicsScript>().runOut = true;

		                    coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript>().setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE);
		                    coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript>().CEI_SetUmpireInternalState(CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_OUT);

		                    ballPhysicsObj.GetComponent<ballphysicsScript>().attachedToWKHand = false;
		                    coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript> ().WicketKeeper.GetComponent<WicketKeeperScript> ().dontShowReplay = true;
		                    checkForOutOnce = false;
		                 });
                        }
				}

			}

		} else {
			// Neither keeper possession nor a direct hit, so the report is treated as bowled, with
			// commentary and BOWLEDOUT applied at once and _outType recorded. Given a set latch
			// and started running, this path is reached for any type outside BALLRELEASE and
			// BOWLERRUN, or for types other than stumping and bowled during BALLRELEASE.
			checkForOutOnce = false;

			if (_cei.myCommentaryDelegate != null) {
				_cei.myCommentaryDelegate.Invoke (CoreEngineInterfaceScript.TriggerCommentaryType.OUT_BOWLED, 0);
			}
			
			coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript> ().setCEIGameState (CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLEDOUT);
			coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript> ().setCEIOutState (_outType);
		}

	}

	/// <summary>
	/// Re-arms checkForOutOnce so the next setOutStatus call can reach a verdict, then passes
	/// _status to ballphysicsScript.
	/// </summary>
	public void setStartBowlingStatus (bool _status)
	{
		checkForOutOnce = true;
		ballPhysicsObj.GetComponent<ballphysicsScript> ().setStartBowlingStatus (_status);
	}

	/// <summary>
	/// Passes the throw type string unchanged to ballphysicsScript.
	/// </summary>
	public void setBallThrowType(string _ballType){
		ballPhysicsObj.GetComponent<ballphysicsScript> ().setBallThrowType (_ballType);

	}
}
