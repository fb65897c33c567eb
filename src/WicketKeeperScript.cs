/*
 * Drives the wicketkeeper, and the bowler when he has to take a return at his own stumps, through
 * each delivery as a per-frame state machine keyed on the game state passed in through
 * SetGameState. Update finds the keeper, ball physics and batting scripts once, then for each
 * state runs one-shot setup blocks guarded by doOnce flags, which the BOWLERRUN and
 * WAITFORSTARTBOWLING blocks re-arm for the next ball. At ball release it picks the collect
 * animation whose spine bone lies nearest the predicted collect point, shuffles the keeper
 * sideways toward it and snaps the ball into his hand. In fielding states it runs keeper and
 * bowler to stump positions chosen from the ball's direction and plays catch or stumping
 * animations as a throw arrives. playWicketAnim breaks the stumps and fires the static stump-hit
 * callback, and the third-umpire branch stages a fixed replay.
 */
using System;
using UnityEngine;
#pragma warning disable 618
/// <summary>
/// coreEngineInterfaceRef, bowlerEndWicket and batsmanEndWicket are public and are used without
/// null checks, so they must be assigned before Update gets past its initial wait. The other
/// references are looked up at runtime.
/// </summary>
public class WicketKeeperScript : MonoBehaviour {
	/// <summary>
	/// These three references and the keeper object are resolved together in Update on the first
	/// frame that wicketKeeper is still null. That frame returns early, so none of them is used
	/// until the next frame.
	/// </summary>
	private ballphysicsScript ballPhysicsScriptRef;
	private CoreFieldingScript coreFieldingScriptRef;
	private CoreBattingScript coreBattingScriptRef;
	/// <summary>
	/// Each flag in this group is true while its guarded block in Update has yet to run. The block
	/// clears it, and the per-delivery reset blocks set it back to true.
	/// </summary>
	private bool doOnceInFiending;
	private bool doOnceStartBowling;

	private bool doOnceBowlerRun;
	private bool doOnceBallMissBat;
	private bool doOnceFielderThrowBall;

	/// <summary>
	/// Lets the keeper snap to targetPos and play his crouch once after reaching it. It is set in
	/// the fielding setup and in the BOWLERRUN reset.
	/// </summary>
	private bool playOnceReadyToCollect = false;
	/// <summary>
	/// Same as playOnceReadyToCollect, but for the bowler running to his own stumps. It is only set
	/// when the hit is not a four or a six.
	/// </summary>
	private bool playOnceReadyToCollectBowler = false;
	/// <summary>
	/// Makes the catch animation on an incoming throw start once per delivery. It is cleared when
	/// that animation starts and set back in the BOWLERRUN reset.
	/// </summary>
	private bool playCollectOnThrow;

	/// <summary>
	/// Limits the write of the wkCollectAnim animator integer to the first frame the ball comes
	/// within 10 units. It is re-armed in the BOWLERRUN and WAITFORSTARTBOWLING blocks.
	/// </summary>
	private bool wkCatchBallOnce;
	/// <summary>
	/// Becomes true on the frame the ball is put into the keeper's hand. From then on the sideways
	/// shuffle toward the collect point stops.
	/// </summary>
	private bool ballInHandOnce = false;
	private bool doOnceBallRelease;
	/// <summary>
	/// Armed in the BOWLERRUN reset, so the replay staging in the third-umpire branch runs on the
	/// first frame of that state for each delivery.
	/// </summary>
	private bool doOnceThirdUmpire =false;

	private bool doOnceResetWicket;
	private bool playOnceAnim = false;
	/// <summary>
	/// Set in the WAITFORSTARTBOWLING block from the bowler type. It chooses between the spin and
	/// pace branches at release and during fielding.
	/// </summary>
	public bool isSpinBall = false;

	/// <summary>
	/// True when the bowler type is neither one of the spinner types nor one of the fast types. It
	/// picks the medium collect position from the dummy ball.
	/// </summary>
	private bool isMediumPacerOn;

	private GameObject wkRightArm;
	private GameObject wkLeftArm;
	private GameObject wicketKeeper;
	/// <summary>
	/// Changes only through SetGameState. The BOWLEDOUT check in Update asks the engine for its
	/// state directly instead.
	/// </summary>
	private CoreEngineInterfaceScript.CEI_GAMESTATE currentGameState;
	/// <summary>
	/// The player who takes the return: the keeper, or the bowler when the keeper himself fields
	/// the ball. Animation calls during throws and stumpings go through this reference.
	/// </summary>
	private GameObject currentFielderObj;
	private GameObject ballRef;
	private GameObject currentBowlerObj;
	/// <summary>
	/// This class only ever sets it to true, when a stumping attempt is armed and after four
	/// seconds of third-umpire replay.
	/// </summary>
	public bool dontShowReplay = false;
	/// <summary>
	/// True while a randomly chosen stumping attempt is in progress. It is cancelled when the ball
	/// hits the body or bat, or when there is no LBW appeal.
	/// </summary>
	private bool stumpingAnimationPlaying  = false;
	public CoreEngineInterfaceScript coreEngineInterfaceRef;
	/// <summary>
	/// The numeric value of each member is sent to the keeper Animator as the wkCollectAnim or
	/// stumpingId integer, so the order must match the animator's transitions. The selection loop
	/// only tries members below WK_R_WIDE, which are the first eight. The reset paths write 100
	/// rather than WK_NO_ANIM.
	/// </summary>
	public enum WK_COLLECT_ANIMS
	{
		WK_HIGH_CATCH,
		WK_HIGH_CATCH_L,
		WK_R_SIDE_CATCH,
		WK_L_SIDE_CATCH,
		WK_L_MOVE_CATCH,
		WK_R_MOVE_CATCH,
		WK_LOW_CATCH,
		WK_L_WIDE,
		WK_R_WIDE,
		WK_R_DISLODGE,
		WK_L_DISLODGE,
		WK_STANDANDSTUMP,
		WK_NO_ANIM
	}

	public delegate void BallHitStumpsDegegate();

	/// <summary>
	/// Becomes true once the ball is caught. While it is true the ball is pinned to the hand bone
	/// and resetToWaitTimer counts up to the wide call or to the ball reset.
	/// </summary>
	private bool resetToWait = false;
	private bool stumpingAnim = false;
	private bool makeBowlerRunToStumps = false;

	private float resetToWaitTimer=0;
	private float ballXValueForWide = 0;

	/// <summary>
	/// Predicted collect point taken from the dummy ball at release. Only its x and y are compared
	/// with the spine bones.
	/// </summary>
	private Vector3 targetCollectBallPos=Vector3.zero;
	/// <summary>
	/// Counts time spent in BALLRELEASE. After three seconds the ball is reset to wait whether or
	/// not it was caught.
	/// </summary>
	private float balLReleseTimer;
	public GameObject bowlerEndWicket;
	public GameObject batsmanEndWicket;
 
	/// <summary>
	/// Public, so it can be set from outside. Update clears atKeepersEnd whenever this is true, so
	/// the two are never both true during a frame. The BOWLERRUN reset puts them back to keeper's
	/// end.
	/// </summary>
	public bool atBowlerEnd;
	public bool atKeepersEnd=true;
    /// <summary>
    /// Stays true while the keeper, or the bowler for the other flag, is still running to his stump
    /// position. It is cleared when he arrives or when the target is recomputed.
    /// </summary>
    public bool triggerDirectHitKeeperEnd = false;
    public bool triggerDirectHitBowlerEnd = false;

    /// <summary>
    /// Smallest x-y distance found in the collect-animation search. It also caps how far the keeper
    /// shuffles sideways toward the ball.
    /// </summary>
    private float minCollectDist = 100;
	/// <summary>
	/// Signed x difference between the collect point and the bone of the candidate being tested.
	/// Its sign for the winning candidate sets isCollectDistNegative.
	/// </summary>
	private float diffCollect = 100;
	private float disFromWKToBall;
	private float returnCounter = 0f;
	/// <summary>
	/// Time spent in the third-umpire state. It is reset to zero after four seconds.
	/// </summary>
	private float thirdUmpireTimer=0.0f;
	/// <summary>
	/// Lead time, in seconds before the throw arrives, at which the collect animation starts. It is
	/// 0.4 for the run-out stumping and 0.5 for the side catch.
	/// </summary>
	private float keeperAnimTime;
	private WK_COLLECT_ANIMS _wkCollectAnimId = WK_COLLECT_ANIMS.WK_NO_ANIM;

	/// <summary>
	/// True when the chosen bone lies at greater x than the collect point, so the keeper shuffles
	/// toward negative x.
	/// </summary>
	private bool isCollectDistNegative;

	/// <summary>
	/// Measures progress of the sideways shuffle against minCollectDist. Each step moves 0.05 units
	/// but adds 0.09 on pace balls and 0.05 on spin balls. For minCollectDist 0.42, a pace ball
	/// allows 5 steps (0.25 units) and a spin ball allows 9 steps (0.45 units).
	/// </summary>
	private float moveTowardsCounter=0.0f;

	/// <summary>
	/// Arms the one-time stumping decision for a delivery. The ball-release block only sets it when
	/// ProfileManager reports the legendary FTUE complete.
	/// </summary>
	private bool doOnceStumpingBatsman =false;
	/// <summary>
	/// Fixed spot the keeper slides to during the CollectballandStumping animation. It is set in
	/// Start.
	/// </summary>
	private Vector3 targetStumpingPos = Vector3.zero;
	/// <summary>
	/// While true, the striker is sent back to the crease once his charge animation passes
	/// stumpingAnimTime.
	/// </summary>
	private bool triggerBackToCrease =false;
	public bool isStumpingOn= false;
	/// <summary>
	/// Set when currDelivery contains "Wide" at release. On pace balls the umpire's wide call
	/// depends on it.
	/// </summary>
	public bool ballIsWide = false;
	/// <summary>
	/// Spin balls make the keeper wait this long, one second, before snapping to his stump position
	/// during fielding.
	/// </summary>
	private float targetPosSnapDelayDuringSpinner = 0;

	public bool playWicketsAnim =false;
 
	public bool makeBatsmanOut =false;
	/// <summary>
	/// Static, so it is shared by every instance of this script. Handlers registered here stay
	/// until they are unregistered.
	/// </summary>
	private static BallHitStumpsDegegate mBallHitStumpsCallBack;

	/// <summary>
	/// Update does nothing at all until the engine's initial wait ends. After that this stays false
	/// for the life of the object.
	/// </summary>
	private bool doOnceInitialWait = true;
	/// <summary>
	/// Gives the alert and idle poses once per user-control phase. It is re-armed in the BOWLERRUN
	/// reset.
	/// </summary>
	private bool doOnceUserControl=true;
	private bool doOnceBallWithWK;

	private int animNo;
	/// <summary>
	/// Stump position the keeper runs to while fielding. The BOWLERRUN reset fills it with the
	/// 913457 x marker, and the fielding branch calls getNearStumpPos for as long as the marker is
	/// still there.
	/// </summary>
	private Vector3 targetPos; 
	private bool setTargetPos=false;
	/// <summary>
	/// Yaw in degrees, in steps of 45, picked by getNearStumpPos. It is also the key into
	/// thirdUpmierPos for the replay.
	/// </summary>
	private int keeperTargetRotation=0;
	/// <summary>
	/// Yaw for the bowler at his stumps: 0, 90, -90 or 180, chosen by getNearStumpPosBowler.
	/// </summary>
	private int bowlerTargetRotation=180;
	private bool checkWkAnimOver=false;
	/// <summary>
	/// Set through setCurrDelivery. Update calls Contains("Wide") on it after release, so it must
	/// be set before a ball is bowled.
	/// </summary>
	private string currDelivery;

	/// <summary>
	/// Default spot the bowler runs to. getNearStumpPosBowler replaces it when the ball's end
	/// position is known.
	/// </summary>
	private Vector3 targetPosBowler = new Vector3 (0.43f,0, 13.9f);


	/// <summary>
	/// Arms the one-shot flags for the first delivery and fixes the stumping slide target. Fields
	/// not set here keep their initialisers.
	/// </summary>
	void Start () {
		doOnceInFiending = true;
		doOnceStartBowling=true;
		doOnceBowlerRun = true;
		doOnceBallMissBat=true;
		doOnceFielderThrowBall=true;
		playOnceReadyToCollect = false;
		playCollectOnThrow =true;

		wkCatchBallOnce=true;
		doOnceBallRelease=true;
		ballInHandOnce = false;
		doOnceThirdUmpire=false;
		isSpinBall=false;

		doOnceResetWicket = true;	

		playOnceAnim=false;
		targetStumpingPos = new Vector3 (-0.231f, 0f, -14.296f);
	}

	/// <summary>
	/// Returns whoever takes the return: currentFielderObj at the keeper's end, otherwise the
	/// bowler. currentBowlerObj is only assigned in the BOWLERRUN and fielding setups.
	/// </summary>
	public GameObject getCurrentFielderObj(){
		if (atKeepersEnd) {
			return currentFielderObj;
		} else {
			return currentBowlerObj;
		}
	}

	/// <summary>
	/// The only writer of currentGameState. Update reacts to the new state on its next run.
	/// </summary>
	public void SetGameState(CoreEngineInterfaceScript.CEI_GAMESTATE currState) {
		currentGameState = currState;
	}	

	/// <summary>
	/// Uses the same end test as getCurrentFielderObj, but always returns the keeper object rather
	/// than currentFielderObj at the keeper's end.
	/// </summary>
	public GameObject getWicketKeeper()
	{
		GameObject returnWk = null;
		if (atKeepersEnd) {
			returnWk = wicketKeeper;
		} else {
			returnWk = currentBowlerObj;
		}
		return returnWk;
	}

	/// <summary>
	/// The early returns for initial wait, pause, user control, the lookup frame and the
	/// third-umpire state stop every later branch on those frames. The state checks after them are
	/// separate ifs, so a single BALLRELEASE frame runs both the stumping block and the catch
	/// block, in that order.
	/// </summary>
	void Update () {
		if(doOnceInitialWait)
		{
			// Keeps returning until the engine reports that the initial wait is over. Then it
			// clears its flag so the check is skipped from then on.
			if (coreEngineInterfaceRef.GetInitialWait () == false) {
				doOnceInitialWait = false;
			}
			return;
		}
		if (coreEngineInterfaceRef.CEI_getPauseStatus ()) {
			return;
		}


		// Applies the rule that atBowlerEnd wins over atKeepersEnd whenever outside code sets it.
		if (atBowlerEnd) {
			atKeepersEnd = false;
		} 


		if(currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON )	
		{
			// If any of the three references is still null, the flag stays set and the poses are
			// tried again on the next frame.
			if (doOnceUserControl) {
				if (currentBowlerObj != null && wicketKeeper != null && coreBattingScriptRef != null) {
					doOnceUserControl = false;

					currentBowlerObj.transform.GetComponent<Animator> ().Play ("alert");
					wicketKeeper.transform.GetComponent<Animator> ().Play ("alert");
					coreBattingScriptRef.battingTeam [coreBattingScriptRef.strikerId].gameObject.transform.GetComponent<Animator> ().Play ("idle");
				}
			}

			return;
		}

		// Resolves the fielding script by tag and the ball by object name. The keeper is the
		// fielder at the engine's keeper index. The method returns after the lookup, so first use
		// happens on the next frame.
		if (wicketKeeper == null) {
			coreFieldingScriptRef = GameObject.FindGameObjectWithTag ("CoreFieldingObj").GetComponent<CoreFieldingScript> ();
			if (coreFieldingScriptRef != null) {
				ballPhysicsScriptRef = GameObject.Find ("ballPhysicsObj").GetComponent<ballphysicsScript> ();
				coreBattingScriptRef = coreEngineInterfaceRef.CoreBattingObj.GetComponent<CoreBattingScript> ();
				ballRef = ballPhysicsScriptRef.gameObject;
				wicketKeeper = coreFieldingScriptRef.fielders [coreEngineInterfaceRef.getWKId ()].gameObject;

				currentFielderObj = wicketKeeper;
			}
			return;
		}

		if(currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.THIRD_UMPIRE_STATE)	
		{	
			thirdUmpireTimer += Time.deltaTime;

			// Stages the replay once: it records the decision from ballPhysicsScriptRef.runOut,
			// picks which batsman to show and places everyone at fixed replay spots.
			if(doOnceThirdUmpire)	
			{
				
				doOnceThirdUmpire = false;
				coreEngineInterfaceRef.CEI_InitThirdUmpireDecision();
				coreEngineInterfaceRef.getCoreCamera ().setThirdUmpireReplay ();
				coreEngineInterfaceRef.CEI_setThirdUmpireDecision(ballPhysicsScriptRef.runOut);
				GameObject strikerObj = null;

				// Legendary mode always shows the striker. Otherwise, at the keeper's end the
				// non-striker is shown when the striker's z is below 0, and at the bowler's end
				// when it is above 0; in every other case the striker is shown.
				if (coreEngineInterfaceRef.getLegendaryMode ()) {
					strikerObj = coreBattingScriptRef.battingTeam [coreBattingScriptRef.strikerId].gameObject;
				} else {
					if (atKeepersEnd) {
						if (coreBattingScriptRef.battingTeam [coreBattingScriptRef.strikerId].transform.position.z < 0) {
							strikerObj = coreBattingScriptRef.battingTeam [coreBattingScriptRef.nonStrikerId].gameObject;
						} else {
							strikerObj = coreBattingScriptRef.battingTeam [coreBattingScriptRef.strikerId].gameObject;
						}
					}
					if (atBowlerEnd) {
						if (coreBattingScriptRef.battingTeam [coreBattingScriptRef.strikerId].transform.position.z > 0) {
							strikerObj = coreBattingScriptRef.battingTeam [coreBattingScriptRef.nonStrikerId].gameObject;
						} else {
							strikerObj = coreBattingScriptRef.battingTeam [coreBattingScriptRef.strikerId].gameObject;
						}
					}					
				}

				// Falls back to the striker when neither end flag is set.
				if (strikerObj == null) {
					strikerObj = coreBattingScriptRef.battingTeam [coreBattingScriptRef.strikerId].gameObject;
				}

				coreBattingScriptRef.battingTeam [coreBattingScriptRef.nonStrikerId].transform.position = new Vector3 (-1f, 0.4f, 12f);
				// Root motion is turned off so the replay animation does not move the batsman away
				// from the fixed position set below.
				strikerObj.transform.GetComponent<Animator> ().applyRootMotion = false;
				strikerObj.transform.position = new Vector3 (strikerObj.transform.position.x,strikerObj.transform.position.y,strikerObj.transform.position.z);
				// The recorded decision picks between two fixed z values for each replay clip:
				// -16.1 or -15.5 for the dive, -14.43 or -13.6 for the run.
				if (coreEngineInterfaceRef.runningScript.GetComponent<RunScript> ().IsDiveActive ()) {
					print ("DIVE THIRD UMPIRE");
					strikerObj.transform.GetComponent<Animator> ().Play ("DiveOutReplayThirdUmpire");
					if (coreEngineInterfaceRef.CEI_getThirdUmpireDecision ()== false) {
						strikerObj.transform.position = new Vector3 (-0.3f,coreEngineInterfaceRef.getFielderY(), -16.1f);
					} else {
						strikerObj.transform.position = new Vector3 (-0.3f,coreEngineInterfaceRef.getFielderY(), -15.5f);
					}

				} else {
					strikerObj.transform.GetComponent<Animator> ().Play ("RunOutReplayThirdUmpire");
					if (coreEngineInterfaceRef.CEI_getThirdUmpireDecision ()== false) {
						strikerObj.transform.position = new Vector3 (-0.3f,coreEngineInterfaceRef.getFielderY(), -14.43f);
					} else {
						strikerObj.transform.position = new Vector3 (-0.3f,coreEngineInterfaceRef.getFielderY(), -13.6f);
					}
				}
				 
				print (strikerObj.gameObject.name);
				strikerObj.transform.rotation = Quaternion.Euler (0f, 180f, 0f);

				// At the keeper's end the keeper is placed by thirdUpmierPos for his
				// stump-approach angle and plays the replay clip from its start.
				if (atKeepersEnd) {
					wicketKeeper.transform.position = thirdUpmierPos (keeperTargetRotation, wicketKeeper);
					wicketKeeper.transform.rotation = Quaternion.Euler (0f, keeperTargetRotation, 0f);
					wicketKeeper.gameObject.GetComponent<Animator> ().Play ("RunOutReplayThirdUmpire", 0, 0);
				} else {
					// When the bowler takes the throw, the keeper is hidden for the replay. He is
					// turned back on at the next WAITFORSTARTBOWLING.
					wicketKeeper.gameObject.SetActive (false);
					currentBowlerObj.transform.rotation = Quaternion.Euler (0f, bowlerTargetRotation, 0f);
					currentBowlerObj.gameObject.GetComponent<Animator> ().Play ("RunOutReplayThirdUmpire", 0, 0);
					currentBowlerObj.transform.position = thirdUpmierPos (bowlerTargetRotation, currentBowlerObj);
				}
				batsmanEndWicket.GetComponent<Animator> ().Play ("RunOutReplayThirdUmpire");
			}
			// Every frame of the state, the ball follows the hand bone of whoever took the throw,
			// so it stays in the glove during the replay.
			if (atKeepersEnd) {
				ballPhysicsScriptRef.transform.position = wicketKeeper.GetComponent<GetFielderHandBone> ().GetBonePositionObject().transform.position;
			} else {
				ballPhysicsScriptRef.transform.position = currentBowlerObj.GetComponent<GetFielderHandBone> ().GetBonePositionObject().transform.position;
			}
			// After four seconds the replay is flagged as done and the timer restarts. Both paths
			// return, so nothing below runs in this state.
			if (thirdUmpireTimer > 4.0f) {
				dontShowReplay = true;
				thirdUmpireTimer = 0.0f;
				GameObject strikerObj = coreBattingScriptRef.battingTeam [coreBattingScriptRef.strikerId].gameObject;
				return;

			}

			return;

		}

		// Follows up the catch animation started for a throw. The clip name is chosen again from
		// the striker's z: a run in progress with the striker between -12 and 12 means the run-out
		// stumping. Once the clip is half played the stumps are displaced through the engine, only
		// for that clip.
		if(stumpingAnim)
		{
			if (!ballPhysicsScriptRef.directHit) {
				string animName = string.Empty;
				if (coreEngineInterfaceRef.runningScript.GetComponent<RunScript> ().runStarted &&
					(coreBattingScriptRef.battingTeam[coreBattingScriptRef.strikerId].gameObject.transform.position.z) > -12 &&
					(coreBattingScriptRef.battingTeam[coreBattingScriptRef.strikerId].gameObject.transform.position.z) < 12) {
					animName = "CollectballandStumpingrunout";
					// The larger ball collider for the stumping clip goes with the run-out case.
					// The small 0.05 radius is used for the plain side catch.
					ballPhysicsScriptRef.gameObject.GetComponent<SphereCollider> ().radius = 2.78f;
				} else {
					animName = "r_side_catch_wk";
					ballPhysicsScriptRef.gameObject.GetComponent<SphereCollider> ().radius = 0.05f;
				}
				if (currentFielderObj.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName (animName)) {
					if (AnimOverStatus (currentFielderObj, 0.5f)) {
						if (coreEngineInterfaceRef.runningScript.GetComponent<RunScript> ().runStarted && animName != "r_side_catch_wk") {
							Debug.Log ("Stumping Anim");
							coreEngineInterfaceRef.CEI_setStumpsDisplacement (true);
						}
						stumpingAnim = false;
					} else {
						if (AnimOverStatus (currentFielderObj, 0.9f)) {
							currentFielderObj.transform.position = new Vector3 (currentFielderObj.transform.position.x, 0, currentFielderObj.transform.position.z);
						}

					}
				}
			}
		}
         
		// While a throw is in flight, the collect clip is started keeperAnimTime before it
		// arrives. Example: with throwTime 1.2, the stumping clip starts at 0.8 s and the side
		// catch at 0.7 s. The striker window here uses his root bone between -9 and 9.
		if(ballPhysicsScriptRef.throwOn)
		{
			if (!ballPhysicsScriptRef.directHit) {
				string animName = string.Empty;
				if (coreEngineInterfaceRef.runningScript.GetComponent<RunScript> ().runStarted &&
					(coreEngineInterfaceRef.runningScript.GetComponent<RunScript> ().strikerRootBone.transform.position.z) > -9 &&
					(coreEngineInterfaceRef.runningScript.GetComponent<RunScript> ().strikerRootBone.transform.position.z) < 9) {
					animName = "CollectballandStumpingrunout";
					keeperAnimTime = 0.4f;
					ballPhysicsScriptRef.gameObject.GetComponent<SphereCollider> ().radius = 2.78f;

				} else {
					ballPhysicsScriptRef.gameObject.GetComponent<SphereCollider> ().radius = 0.05f;
					animName = "r_side_catch_wk";
					keeperAnimTime = 0.5f;

				}


				// playCollectOnThrow makes this fire once per throw. Setting stumpingAnim hands
				// the follow-up to the block above from the next frame.
				if(ballPhysicsScriptRef.timeTrajectoryCounter >= ballPhysicsScriptRef.throwTime- keeperAnimTime && playCollectOnThrow)
				{
					if(atKeepersEnd)
					{
						currentFielderObj = wicketKeeper;
					} else
					{
						currentFielderObj = currentBowlerObj;
					}
					Debug.Log("wk catch anim "+ keeperAnimTime+"z "+ coreEngineInterfaceRef.runningScript.GetComponent<RunScript> ().strikerRootBone.transform.position.z);

					currentFielderObj.GetComponent<Animator> ().applyRootMotion = false;
					// A striker whose root bone is past -10.8 has his next run stopped and the
					// chosen clip plays. A striker still in the run or nextrun state forces the
					// run-out stumping clip with the large collider.
					if (coreEngineInterfaceRef.runningScript.GetComponent<RunScript> ().strikerRootBone.transform.position.z < -10.8f) 
					{ 
						coreEngineInterfaceRef.runningScript.GetComponent<RunScript> ().StopNextRun ();
						currentFielderObj.GetComponent<Animator> ().Play (animName);
					}
					else if (coreBattingScriptRef.battingTeam [coreBattingScriptRef.strikerId].GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("nextrun") ||
					         coreBattingScriptRef.battingTeam [coreBattingScriptRef.strikerId].GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("run"))
					{
						currentFielderObj.GetComponent<Animator> ().Play ("CollectballandStumpingrunout");
						ballPhysicsScriptRef.gameObject.GetComponent<SphereCollider> ().radius = 2.78f;
					} 

					else {
							currentFielderObj.GetComponent<Animator>().Play(animName);
						}
					currentFielderObj.GetComponent<Animator>().speed = 1.0f;
					playCollectOnThrow = false;
				
				stumpingAnim = true;
				// Root motion is turned back on after the clip starts, so the collect animation
				// can move the fielder itself.
				currentFielderObj.GetComponent<Animator>().applyRootMotion = true;
				}
			}
		}

		if(stumpingAnimationPlaying)
		{
			// Any of these ball outcomes cancels the stumping. stumpingId 100 takes the animator
			// out of it, and alert is played unless the keeper is already in a crouch.
			if(ballPhysicsScriptRef.bodyCollided || ballPhysicsScriptRef.ballHitBatBeforeLBW || ballPhysicsScriptRef.noLbwAppeal) {
				wicketKeeper.GetComponent<Animator> ().SetInteger ("stumpingId", 100);
				stumpingAnimationPlaying = false;
				if (!wicketKeeper.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("crowch_for_faster") && !wicketKeeper.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("crowch_for_spinner")) {
					wicketKeeper.GetComponent<Animator> ().Play ("alert");
				}
			} 
		}

		// Stumping handling applies to spin balls only, and only while the striker is in one of
		// the charge shots listed.
		if(currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE || currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.LBWSTATE)
		{
			if(isSpinBall)
			{
				// The same eight charge animations are checked again when the spin ball is caught.
				if (coreBattingScriptRef.GetCurrentAnim()=="chargecoverdrive" || 
					coreBattingScriptRef.GetCurrentAnim()=="charge_off_drive" || 
					coreBattingScriptRef.GetCurrentAnim()=="charge_ondrive" || 
					coreBattingScriptRef.GetCurrentAnim()=="charge_slog_hook" || 
					coreBattingScriptRef.GetCurrentAnim()=="charge_straight_drive" ||
					coreBattingScriptRef.GetCurrentAnim() == "charge_sloghook2" ||
					coreBattingScriptRef.GetCurrentAnim() == "charge_ondrive2" ||
					coreBattingScriptRef.GetCurrentAnim()=="charge_slog_pull"
				)
				{
					// The ball-release block further down arms this flag, so this block runs on a
					// later frame, after _wkCollectAnimId has been chosen. Random.Range(0, 2)
					// returns 0 or 1, so there is a one-in-two chance of a stumping attempt.
					if (doOnceStumpingBatsman) {
						makeBatsmanOut = false;

						triggerBackToCrease = true;
						doOnceStumpingBatsman = false;
						if (currDelivery.Contains ("Wide")) {
							ballIsWide = true;
						}
						dontShowReplay = true;
						int rand = UnityEngine.Random.Range (0, 2);
						if (rand == 0) {
							stumpingAnimationPlaying = true;
							print ("STUMPING " + _wkCollectAnimId);
							wicketKeeper.GetComponent<Animator> ().SetInteger ("stumpingId", (int)_wkCollectAnimId);
						}

					} 
					// Fraction of the striker's charge clip after which he turns back. It is 0.23
					// by default and 0.2 for charge_slog_pull, plus 0.2 when makeBatsmanOut is
					// set, for example 0.43.
					float stumpingAnimTime = 0.23f;
					if (coreBattingScriptRef.battingTeam [coreBattingScriptRef.strikerId].GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("charge_slog_pull")) {
						stumpingAnimTime = 0.2f;
					}
					if (makeBatsmanOut) {
						stumpingAnimTime += 0.2f;
					}
					// Past 55% of the CollectballandStumping clip the stumps are broken on every
					// frame. playWicketAnim only fires the hit callback on the first of those
					// frames. Meanwhile the keeper slides toward targetStumpingPos at 7 units per
					// second and snaps onto it once he is within 0.5.
					if (currentFielderObj.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("CollectballandStumping")) {
						if (AnimOverStatus (currentFielderObj, 0.55f)) {
							Debug.Log ("Stumping Anim WK");
							playWicketAnim (0);
						}
						float distOfPerfectStumpingPos = Vector3.Distance (wicketKeeper.transform.position, targetStumpingPos);
						if (distOfPerfectStumpingPos > 0.5f) {
							Vector3 dirToMove = targetStumpingPos - currentFielderObj.transform.position;
							Vector3 dirToMoveNorm = Vector3.Normalize (dirToMove);
							wicketKeeper.transform.position = wicketKeeper.transform.position + (dirToMoveNorm * 7 * Time.deltaTime);
						} else {
							wicketKeeper.transform.position = targetStumpingPos;
						}
					}
					// Fires once: once the striker's charge clip passes stumpingAnimTime, the
					// backtocrease animator bool is set and the trigger is cleared.
					if (triggerBackToCrease) {
						if (coreBattingScriptRef.battingTeam [coreBattingScriptRef.strikerId].GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("chargecoverdrive") ||
							coreBattingScriptRef.battingTeam [coreBattingScriptRef.strikerId].GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("charge_ondrive2") ||
						    coreBattingScriptRef.battingTeam [coreBattingScriptRef.strikerId].GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("charge_off_drive") ||
						    coreBattingScriptRef.battingTeam [coreBattingScriptRef.strikerId].GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("charge_ondrive") ||
						    coreBattingScriptRef.battingTeam [coreBattingScriptRef.strikerId].GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("charge_slog_pull") ||
						    coreBattingScriptRef.battingTeam [coreBattingScriptRef.strikerId].GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("charge_straight_drive") ||
						    coreBattingScriptRef.battingTeam [coreBattingScriptRef.strikerId].GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("charge_slog_hook")) {

							if (coreBattingScriptRef.battingTeam [coreBattingScriptRef.strikerId].GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).normalizedTime > stumpingAnimTime) {
								triggerBackToCrease = false;
								print ("TRIGGER " + coreBattingScriptRef.battingTeam [coreBattingScriptRef.strikerId].GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).normalizedTime);
								coreBattingScriptRef.battingTeam [coreBattingScriptRef.strikerId].GetComponent<Animator> ().SetBool ("backtocrease", true);
							}
						}

					}
 

				}
			}
			else
			{
				// On pace balls the one-shot only records whether the delivery is a wide.
				if(doOnceStumpingBatsman)
				{
					doOnceStumpingBatsman = false;
					if (currDelivery.Contains ("Wide")) {
						ballIsWide = true;
					}
				}
			}
		}

		if(currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE)	
		{
			balLReleseTimer+=Time.deltaTime;
			// Resets the ball after three seconds in this state, even if it was never caught.
			if(balLReleseTimer>3)
			{
				ballPhysicsScriptRef.resetBallToWait();
				balLReleseTimer = 0;
			}
			if(ballRef.transform.position.x>-11) {
				ballXValueForWide=ballRef.transform.position.x;
			}

			// First frame of release: arms the stumping decision and picks the collect animation.
			if(doOnceBallRelease)	
			{
				if (ProfileManager.Instance.IsLegendaryFtueCompleted ()) {
					doOnceStumpingBatsman = true;
				}
				doOnceBowlerRun=true;
				doOnceBallRelease = false;
				if(isMediumPacerOn)
				{
					targetCollectBallPos = coreEngineInterfaceRef.CoreBowlingObj.GetComponent<CoreBowlingScript>()._DummyBall.GetMediumCollectPos();

				}else if(!isSpinBall)
				{
					targetCollectBallPos = coreEngineInterfaceRef.CoreBowlingObj.GetComponent<CoreBowlingScript>()._DummyBall.GetFastCollectPos();

				}else
				{
					targetCollectBallPos = coreEngineInterfaceRef.CoreBowlingObj.GetComponent<CoreBowlingScript>()._DummyBall.GetSpinCollectPos();
				}

				GetFielderHandBone fielderHandBoneScript = wicketKeeper.GetComponent<GetFielderHandBone>();
				minCollectDist = 100;
				isCollectDistNegative = false;

				// Tries each of the first eight collect animations and measures the x-y distance,
				// ignoring z, from the collect point to that animation's spine bone. The nearest
				// one wins. Example: with the collect point at x 0.3 and the winning bone at x
				// 0.5, diffCollect is -0.2, so the keeper shuffles toward negative x.
				for (WK_COLLECT_ANIMS wkstate = WK_COLLECT_ANIMS.WK_HIGH_CATCH; wkstate < WK_COLLECT_ANIMS.WK_R_WIDE; wkstate ++)
				{
					diffCollect = targetCollectBallPos.x - fielderHandBoneScript.GetWkSpineBonePositionObject (wkstate).transform.position.x;
					float diffCollect2 = Vector2.Distance (new Vector2 (targetCollectBallPos.x, targetCollectBallPos.y),
						new Vector2 (fielderHandBoneScript.GetWkSpineBonePositionObject (wkstate).transform.position.x, fielderHandBoneScript.GetWkSpineBonePositionObject (wkstate).transform.position.y));

					if (Mathf.Abs (diffCollect2) < minCollectDist) {
						_wkCollectAnimId = wkstate;
						minCollectDist = Mathf.Abs (diffCollect2);
						if (diffCollect < 0) {
							isCollectDistNegative = true;
						} else {
							isCollectDistNegative = false;
						}
						Debug.Log ("minCollectDist " + minCollectDist + "isCollectDistNegative " + isCollectDistNegative + "_wkCollectAnimId " + _wkCollectAnimId);
					}
				}
				// Restarts the shuffle budget for the new delivery.
				moveTowardsCounter=0;
			}
			if (isSpinBall== false) {
				
				// The 10-unit test here uses the distance from the ball to the keeper's root. The
				// spin branch uses the distance to the glove point instead.
				disFromWKToBall = Vector3.Distance(ballRef.transform.position, wicketKeeper.transform.position);
				if (disFromWKToBall <= 10 && wkCatchBallOnce == true)
				{
					print ("AnimId " + (int)_wkCollectAnimId);
					wicketKeeper.GetComponent<Animator> ().SetInteger ("wkCollectAnim", (int)_wkCollectAnimId);
					wkCatchBallOnce = false;
				}
				
				// Glove point: the ball's own x, height 1.7, and 0.4 in front of the keeper's z.
				// The ball counts as caught within 1.5 of it or once it passes the keeper's z.
				Vector3 wessPos=new Vector3(ballRef.transform.position.x,1.7f,wicketKeeper.transform.position.z+0.4f);
				float dist=Vector3.Distance(wessPos, ballRef.transform.position);
				
		
				if(dist<1.5f || ballRef.transform.position.z < wicketKeeper.transform.position.z)
				{
					// First catch frame only: the ball is frozen as kinematic, IK is turned off
					// and the hold timer starts.
					if (resetToWait == false)
					{
						print ("catchBall");
						ballInHandOnce = true;
						ballRef.transform.position = wicketKeeper.GetComponent<GetFielderHandBone> ().GetBonePositionObject().transform.position;
						Debug.Log("<color=brown><b> WICKET KEEPER 641 </b></color>");

						ballPhysicsScriptRef.SetKinematic (true);
						wicketKeeper.GetComponent<IKControlWK> ().ikActive = false;
						resetToWait = true;
						resetToWaitTimer = 0;
						coreEngineInterfaceRef.CEI_SetBallRotating(true);

					}
				}
				else if(dist<12.0f && ballInHandOnce == false && !ballPhysicsScriptRef.getPadCollisionStatus()  && !ballPhysicsScriptRef.bodyCollided)
				{
					if (isCollectDistNegative) {
						
						if (moveTowardsCounter < minCollectDist) {
							wicketKeeper.transform.position -= new Vector3(0.05f, 0f, 0f);
							moveTowardsCounter += 0.09f;
						}
					} else {
						if (moveTowardsCounter < minCollectDist) {
							wicketKeeper.transform.position += new Vector3(0.05f, 0f, 0f);
							moveTowardsCounter += 0.09f;
						}
					}

				}
				
				
				// The ball stays pinned to the hand. One second after the catch a wide is
				// signalled if no stumping was flagged and the ball was marked wide. Otherwise the
				// ball is reset after two seconds.
				if (resetToWait)
				{
					ballRef.transform.position = wicketKeeper.GetComponent<GetFielderHandBone>().GetBonePositionObject().transform.position;
					resetToWaitTimer+=Time.deltaTime;
					if(resetToWaitTimer>1) {
						if (currDelivery.Contains ("Wide")) {
							if (isStumpingOn == false && ballIsWide) {
								coreEngineInterfaceRef.setCEIGameState (CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE);
								coreEngineInterfaceRef.CEI_SetUmpireInternalState (CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_WIDEBALL);
							}
						} else {
							if (resetToWaitTimer > 2f) {
								ballPhysicsScriptRef.resetBallToWait ();
							}
						}
					}
				}
			}
			else // if ball isSpInball
			{
				// The spin branch measures every test from the glove point. The ball must pass 0.5
				// behind the keeper, and the shuffle starts only within 8 units and ignores pad
				// contact.
				Vector3 wessPos=new Vector3(ballRef.transform.position.x,1.7f,wicketKeeper.transform.position.z+0.4f);
				float dist=Vector3.Distance(wessPos, ballRef.transform.position);

				if (dist <= 10 && wkCatchBallOnce == true)
				{
					print ("AnimId " + (int)_wkCollectAnimId);
					wicketKeeper.GetComponent<Animator> ().SetInteger ("wkCollectAnim", (int)_wkCollectAnimId);
					wkCatchBallOnce = false;
				}

				if(dist<1.5f || ballRef.transform.position.z < wicketKeeper.transform.position.z-0.5f)
				{
					if (resetToWait == false)
					{
						print ("catchBall2 " + _wkCollectAnimId);
						wicketKeeper.GetComponent<IKControlWK> ().ikActive = false;
						ballInHandOnce = true;
						ballRef.GetComponent<Rigidbody>().velocity = Vector3.zero;
						ballRef.transform.position = wicketKeeper.GetComponent<GetFielderHandBone> ().GetBonePositionObject().transform.position;
						resetToWait = true;
						resetToWaitTimer = 0;
						// A batsman caught mid-charge flags a stumping, which changes the wide
						// handling below.
						if (coreBattingScriptRef.GetCurrentAnim () == "chargecoverdrive" ||
							coreBattingScriptRef.GetCurrentAnim () == "charge_off_drive" ||
							coreBattingScriptRef.GetCurrentAnim () == "charge_ondrive" ||
							coreBattingScriptRef.GetCurrentAnim () == "charge_slog_hook" ||
							coreBattingScriptRef.GetCurrentAnim () == "charge_straight_drive" ||
							coreBattingScriptRef.GetCurrentAnim () == "charge_sloghook2" ||
							coreBattingScriptRef.GetCurrentAnim () == "charge_ondrive2" ||
							coreBattingScriptRef.GetCurrentAnim () == "charge_slog_pull") {
							isStumpingOn = true;
						}
						Debug.Log("<color=brown><b> WICKET KEEPER 809 </b></color>");
						ballPhysicsScriptRef.SetKinematic (true);
						coreEngineInterfaceRef.CEI_SetBallRotating(true);
					}
				}
				else if(dist<8.0f && ballInHandOnce == false &&  !ballPhysicsScriptRef.bodyCollided)
				{

					if (isCollectDistNegative) {
						if (moveTowardsCounter < minCollectDist) {
							wicketKeeper.transform.position -= new Vector3(0.05f, 0f, 0f);
							moveTowardsCounter += 0.05f;
						}

					} else {
						if (moveTowardsCounter < minCollectDist) {
							wicketKeeper.transform.position += new Vector3(0.05f, 0f, 0f);
							moveTowardsCounter += 0.05f;
						}
					}

				}
				if (resetToWait)
				{
					ballRef.transform.position = wicketKeeper.GetComponent<GetFielderHandBone>().GetBonePositionObject().transform.position;
					resetToWaitTimer+=Time.deltaTime;
					if(resetToWaitTimer>1) {
						if (currDelivery.Contains ("Wide")) {
							// Here the wide is signalled unless a stumping is both flagged and
							// playing. The pace branch instead needs no stumping and ballIsWide.
							if (isStumpingOn == false || stumpingAnimationPlaying == false) {
								coreEngineInterfaceRef.setCEIGameState (CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE);
								coreEngineInterfaceRef.CEI_SetUmpireInternalState (CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_WIDEBALL);
							}
						} else {
							if (resetToWaitTimer > 2f) {
								ballPhysicsScriptRef.resetBallToWait ();
							}
						}
					}
				}
			}		
		}

		if(coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLEDOUT)
		{
			wicketKeeper.GetComponent<Animator>().applyRootMotion = true;
		}
		if(currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.INFIELDING || currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.FIDLERTHROWINPROGRESS 
			|| currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.FIELDERPICKUPBALL 
			|| currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.FIELDERTHROWBALL || currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLCATCHOUT)
		{
			// First fielding frame: clears the collect animation on both keeper and bowler with
			// 100, then decides who takes the return.
			if(doOnceInFiending)	
			{
				targetPosSnapDelayDuringSpinner = 0;
				wicketKeeper.GetComponent<Animator> ().SetInteger ("wkCollectAnim", 100);
				coreFieldingScriptRef.fielders[coreEngineInterfaceRef.CEI_GetBowlerId ()].GetComponent<Animator> ().SetInteger ("wkCollectAnim", 100);
 
				_wkCollectAnimId = WK_COLLECT_ANIMS.WK_NO_ANIM;				

				// When the keeper himself fields the ball, the bowler becomes the receiver at his
				// end: he is scaled, moved under his spine bone and given the bowler-end target,
				// and the keeper-end approach is disabled.
				if(coreFieldingScriptRef.fielderIsWicketKeeper)
				{
					atKeepersEnd = false;
					currentFielderObj = coreFieldingScriptRef.fielders[coreEngineInterfaceRef.CEI_GetBowlerId()].gameObject;
					currentFielderObj.transform.localScale = new Vector3 (1.35f, 1.35f, 1.35f);
					currentFielderObj.transform.position = new Vector3 (currentFielderObj.GetComponent<GetFielderHandBone> ().GetSpineBonePositionObject().transform.position.x,coreEngineInterfaceRef.getFielderY(),currentFielderObj.GetComponent<GetFielderHandBone> ().GetBonePositionObject().transform.position.z);
					targetPos = new Vector3 (-0.421f,coreEngineInterfaceRef.getFielderY(), 13.967f);
					currentBowlerObj = coreFieldingScriptRef.fielders[coreEngineInterfaceRef.CEI_GetBowlerId()].gameObject;
					makeBowlerRunToStumps=true;
					playOnceReadyToCollect = false;
				}else
				{
					
					currentFielderObj = wicketKeeper;
					// When the bowler fields the ball, no one runs to the bowler's stumps and the
					// keeper takes the return. For any other fielder the bowler also runs to his
					// stumps.
					if(coreFieldingScriptRef.fielderIsBowler)
					{
						atKeepersEnd = true;
	
					}else {
						currentBowlerObj = coreFieldingScriptRef.fielders [coreEngineInterfaceRef.CEI_GetBowlerId ()].gameObject;
						makeBowlerRunToStumps = true;
					} 
				}

				doOnceInFiending = false;
				// Only when the ball cannot be caught: on pace balls the receiver starts running,
				// and a boundary hands the role back to the keeper. Without a boundary the bowler
				// is placed under his spine bone and aimed at his chosen stump spot.
				if (coreFieldingScriptRef.ballCanBeCaught == false) {
					if (coreFieldingScriptRef.isSixOn || coreFieldingScriptRef.isFourOn) {
						if (isSpinBall == false) {
							currentFielderObj.GetComponent<Animator> ().Play ("aggressive_run");
							currentFielderObj.GetComponent<Animator> ().applyRootMotion = false;
						}

						currentFielderObj = wicketKeeper;

					} else {
						if (isSpinBall == false) {
							currentFielderObj.GetComponent<Animator> ().Play ("aggressive_run");
							currentFielderObj.GetComponent<Animator> ().applyRootMotion = false;
						}
					}
					if (makeBowlerRunToStumps) {
						if(!coreFieldingScriptRef.isSixOn && !coreFieldingScriptRef.isFourOn){
							currentBowlerObj.transform.position = new Vector3(currentBowlerObj.GetComponent<GetFielderHandBone> ().GetSpineBonePositionObject().transform.position.x,coreEngineInterfaceRef.getFielderY(),currentBowlerObj.GetComponent<GetFielderHandBone> ().GetSpineBonePositionObject().transform.position.z);	
							currentBowlerObj.GetComponent<Animator> ().Play ("aggressive_run");
							currentBowlerObj.GetComponent<Animator> ().applyRootMotion = false;
							getNearStumpPosBowler ();							
							currentBowlerObj.transform.LookAt (targetPosBowler);
						}
					}
					
				} 	
				// Both paths let the keeper snap into position. The bowler's snap is armed only
				// when there is no boundary.
				if(coreFieldingScriptRef.isSixOn || coreFieldingScriptRef.isFourOn)
				{
					playOnceReadyToCollect = true;
				}else
				{
					playOnceReadyToCollect = true;
					playOnceReadyToCollectBowler = true;
				}
				wicketKeeper.GetComponent<IKControlWK>().ikActive = false;
			}
			// Recomputes the keeper target each frame until getNearStumpPos replaces the marker.
			// In the keeper-fields case the setup above has already set targetPos, so this is
			// skipped.
			if(targetPos.x == 913457f)
			{
				getNearStumpPos();
                triggerDirectHitBowlerEnd = false;
                triggerDirectHitKeeperEnd = false;
            }
			else
			{
				// Arrival radius. At 7 units per second a 60 fps frame moves about 0.12, well
				// inside 1.5, so the runner cannot step past the target.
				float minDist = 1.5f;
				if(isSpinBall==false && coreFieldingScriptRef.ballCanBeCaught == false)  
				{
					if(makeBowlerRunToStumps)
					{
						float distC = Vector3.Distance(currentBowlerObj.transform.position,targetPosBowler);
						// On a four or six the bowler just stands in alert instead of running.
						if(coreEngineInterfaceRef.CEI_getIsFour() || coreEngineInterfaceRef.CEI_getIsSix())
						{
							currentBowlerObj.GetComponent<Animator>().Play ("alert");	
						}
						else if(distC>minDist)
						{
						    triggerDirectHitBowlerEnd = true;
	                        Vector3 vecC=targetPosBowler-currentBowlerObj.transform.position;
							Vector3 vecNorC=Vector3.Normalize(vecC);
							currentBowlerObj.transform.position=currentBowlerObj.transform.position+(vecNorC*7*Time.deltaTime);
						}else if(playOnceReadyToCollectBowler)
						{
						    triggerDirectHitBowlerEnd = false;
	                        currentBowlerObj.transform.position = targetPosBowler;
							currentBowlerObj.transform.rotation = Quaternion.Euler (currentBowlerObj.transform.rotation.eulerAngles.x, bowlerTargetRotation, currentBowlerObj.transform.rotation.eulerAngles.z);
							print ("currentBowlerObj.transform.position" + currentBowlerObj.transform.position);
							currentBowlerObj.GetComponent<Animator> ().Play ("crowch_for_spinner");

	                        makeBowlerRunToStumps =false;
							playOnceReadyToCollectBowler = false;
						}
					}
					float distFromIdeal=Vector3.Distance(wicketKeeper.transform.position, targetPos);
					// The keeper runs only when he is not the fielder. He is pointed at the target
					// and moved 7 units per second toward it.
					if(distFromIdeal > minDist && coreFieldingScriptRef.fielderIsWicketKeeper == false)
					{
						triggerDirectHitKeeperEnd=true;
						Vector3 vec=targetPos-currentFielderObj.transform.position;
						wicketKeeper.transform.LookAt (targetPos);
						Vector3 vecNor=Vector3.Normalize(vec);
						wicketKeeper.transform.position=wicketKeeper.transform.position+(vecNor*7*Time.deltaTime);
					}
					else if(playOnceReadyToCollect)
					{
						triggerDirectHitKeeperEnd = false;
						currentFielderObj.transform.position=targetPos;
						currentFielderObj.transform.rotation = Quaternion.Euler (currentFielderObj.transform.rotation.eulerAngles.x, keeperTargetRotation, currentFielderObj.transform.rotation.eulerAngles.z);
						playWkAnims();
						playOnceReadyToCollect = false;
					}
				}else if(isSpinBall==true && coreFieldingScriptRef.ballCanBeCaught == false)  
				{
					if(makeBowlerRunToStumps)
					{
						float distC = Vector3.Distance(currentBowlerObj.transform.position,targetPosBowler);
						if(coreEngineInterfaceRef.CEI_getIsFour() || coreEngineInterfaceRef.CEI_getIsSix())
						{
							currentBowlerObj.GetComponent<Animator>().Play ("alert");	
						}else if(distC>minDist)
						{

                            triggerDirectHitBowlerEnd = true;
                            Vector3 vecC = targetPosBowler - currentBowlerObj.transform.position;
							Vector3 vecNorC=Vector3.Normalize(vecC);
							currentBowlerObj.transform.position=currentBowlerObj.transform.position+(vecNorC*7*Time.deltaTime);
						}else if(playOnceReadyToCollectBowler)
						{
                            triggerDirectHitBowlerEnd = false;
							currentBowlerObj.transform.position = targetPosBowler;
							print ("currentBowlerObj.transform.position"+currentBowlerObj.transform.position);
							currentBowlerObj.transform.rotation = Quaternion.Euler (currentBowlerObj.transform.rotation.eulerAngles.x, bowlerTargetRotation, currentBowlerObj.transform.rotation.eulerAngles.z);
							currentBowlerObj.GetComponent<Animator> ().Play ("crowch_for_spinner");
							playOnceReadyToCollectBowler = false;
						}
					}

					// On spin balls the keeper does not run. After a one-second delay he snaps
					// straight to his target, unless play is at the bowler's end or he is the
					// fielder.
					if(playOnceReadyToCollect && !atBowlerEnd && !coreFieldingScriptRef.fielderIsWicketKeeper) 
					{	
						targetPosSnapDelayDuringSpinner+=Time.deltaTime;
						if (targetPosSnapDelayDuringSpinner > 1) {
							targetPosSnapDelayDuringSpinner = 0;
							print ("playOnceReadyToCollect " + targetPosSnapDelayDuringSpinner+" "+atBowlerEnd);
							triggerDirectHitKeeperEnd = false;
							wicketKeeper.transform.position = targetPos;

                            wicketKeeper.transform.rotation = Quaternion.Euler (currentFielderObj.transform.rotation.eulerAngles.x, keeperTargetRotation, currentFielderObj.transform.rotation.eulerAngles.z);
							playWkAnims ();
							playOnceReadyToCollect = false;
						}
					}
				}
			}
		}

		if (currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLWITHWK )	
		{
			if (doOnceBallWithWK) {
				// When the keeper takes the ball at his end and did not field it himself, the
				// bowler drops back to alert once.
				if(coreFieldingScriptRef.fielderIsWicketKeeper ==false && atKeepersEnd ==true){
					currentBowlerObj.GetComponent<Animator> ().Play ("alert");
					doOnceBallWithWK =false;
				}
			}			
		}

		if(currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLERRUN)	
		{

			// Re-arms the WAITFORSTARTBOWLING reset for after this run-up.
			doOnceStartBowling=true;

			// During a replay the keeper is put back at his pre-delivery spot on every frame.
			if (coreEngineInterfaceRef.CEI_IsReplayOn ()) {
				SetKeeperPosition ();

			}
			// Resets all per-delivery state before the ball is bowled: collect and stumping
			// animator integers, the back-to-crease bool, the end flags, the bowler reference, the
			// keeper target marker, every one-shot flag and the catch timers. It then plays the
			// crouch for this bowler type.
			if (doOnceBowlerRun) {
				coreEngineInterfaceRef.CEI_SetBallRotating(false);
				stumpingAnimationPlaying = false;
				makeBatsmanOut =false;
				ballIsWide = false;
				isStumpingOn = false;
				wicketKeeper.GetComponent<Animator> ().SetInteger ("wkCollectAnim", 100);
				wicketKeeper.GetComponent<Animator> ().SetInteger ("stumpingId", 100);
				_wkCollectAnimId= WK_COLLECT_ANIMS.WK_NO_ANIM;				
				coreBattingScriptRef.battingTeam [coreBattingScriptRef.strikerId].GetComponent<Animator> ().SetBool ("backtocrease", false);
				currentFielderObj = wicketKeeper;
				atKeepersEnd = true;
				atBowlerEnd = false;
				currentBowlerObj = coreFieldingScriptRef.fielders [coreEngineInterfaceRef.CEI_GetBowlerId ()].gameObject;
				doOnceThirdUmpire=true;
				doOnceUserControl=true;
				targetPos=new Vector3(913457f,0,0);
				doOnceBallRelease=true;
				doOnceInFiending=true;
				doOnceBallWithWK=true;

				
				balLReleseTimer=0;

				doOnceBowlerRun = false;
				doOnceResetWicket = true;
				playWkAnims();
				batsmanEndWicket.GetComponent<Animator> ().Play ("idle");
				bowlerEndWicket.GetComponent<Animator> ().Play ("idle");
				targetPos=new Vector3(913457f,0,0);
				playOnceReadyToCollect = true;
				doOnceBallMissBat=true;
				doOnceFielderThrowBall=true;
				playCollectOnThrow=true;
				wkCatchBallOnce = true;
				ballInHandOnce = false;
				wicketKeeper.GetComponent<IKControlWK>().setspineAngle (0);
				wicketKeeper.GetComponent<IKControlWK>().ikActive = false;
				currentFielderObj.GetComponent<Animator>().speed = 1.0f;
				resetToWait=false;
				resetToWaitTimer=0;

			}
			// The keeper's yaw is forced to 0 on every run-up frame, facing down the pitch.
			wicketKeeper.transform.rotation = Quaternion.Euler (wicketKeeper.transform.rotation.eulerAngles.x, 0f, wicketKeeper.transform.rotation.eulerAngles.z);
				
		}
		if (currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING) {
			// Clears the engine's outcome flags, reshows the keeper, resets the stumps once,
			// places the keeper for the coming bowler and works out whether the ball is spin or
			// medium pace.
			if (doOnceStartBowling) {
				ballIsWide = false;
				coreEngineInterfaceRef.CEI_SetBallRotating(false);
				wicketKeeper.GetComponent<Animator> ().SetInteger ("wkCollectAnim", 100);
				wicketKeeper.GetComponent<Animator> ().SetInteger ("stumpingId", 100);
				coreBattingScriptRef.battingTeam [coreBattingScriptRef.strikerId].GetComponent<Animator> ().SetBool ("backtocrease", false);
				wkCatchBallOnce = true;
				doOnceBowlerRun = true;
				currentFielderObj = wicketKeeper;
				atKeepersEnd = true;
				makeBowlerRunToStumps = false;
				keeperTargetRotation = 0;
				playOnceAnim=true;
				checkWkAnimOver=false;
				coreEngineInterfaceRef.CEI_setStumpsDisplacement(false);
				coreEngineInterfaceRef.CEI_setIsSix(false);
				coreEngineInterfaceRef.CEI_setIsFour(false);
				coreEngineInterfaceRef.CEI_setLbwOut(false);
				coreEngineInterfaceRef.CEI_setThirdUmpireOn(false);
				coreEngineInterfaceRef.CEI_setHighInAir(false);
				coreEngineInterfaceRef.CEI_setCatchOut(false);
				coreEngineInterfaceRef.CEI_setBowledStatus(false);
				coreEngineInterfaceRef.CEI_setBatHitBall(false);

				wicketKeeper.gameObject.SetActive (true);
				if(doOnceResetWicket)
				{	
					batsmanEndWicket.GetComponent<Animator> ().Play ("idle");
					bowlerEndWicket.GetComponent<Animator> ().Play ("idle");
					doOnceResetWicket = false;
					wicketKeeper.GetComponent<Animator> ().Play ("Standing_Idle");
				}
				currentFielderObj = wicketKeeper;

				SetKeeperPosition ();
				isSpinBall = false;
				isMediumPacerOn = false;
				// Spinner types set isSpinBall, fast types leave both flags false, and any other
				// type counts as medium pace.
				if (coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_1 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_2 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_LEFTY_1 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_1 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_2 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_1 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_2) {
					isSpinBall = true;
				} else {
					if (coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_1 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_2 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_3 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_LEFTY) {
					} else {
						isMediumPacerOn = true;
					}
				}
			}
			wicketKeeper.transform.rotation = Quaternion.Euler (wicketKeeper.transform.rotation.eulerAngles.x, 0f, wicketKeeper.transform.rotation.eulerAngles.z);
		}


		if(currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLMISSBAT)	
		{

			if(doOnceBallMissBat)
			{
				doOnceBallMissBat = false;
				playWkAnims();
			}
		}

		if(currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.FIDLERTHROWINPROGRESS)	
		{
			if(doOnceFielderThrowBall)
			{
				doOnceFielderThrowBall = false;
			}
		}
	}
	/// <summary>
	/// Handlers are combined with +=, so registering the same handler twice means it is called
	/// twice per stump hit.
	/// </summary>
	public static void RegisterBallHitSoundCallBack(BallHitStumpsDegegate aCallBack)
	{
		mBallHitStumpsCallBack += aCallBack;
	}

	/// <summary>
	/// Removes one registration of the handler.
	/// </summary>
	public static void UnRegisterBallHitSoundCallBack(BallHitStumpsDegegate aCallBack)
	{
		mBallHitStumpsCallBack -= aCallBack;
	}

	/// <summary>
	/// Calls every registered handler. It does nothing when none are registered.
	/// </summary>
	public static void TriggerStumpHit()
	{
		if (mBallHitStumpsCallBack != null)
		{
			mBallHitStumpsCallBack();
		}
	}
	public void ResetWicketAtBatsmanEnd()
	{
		batsmanEndWicket.GetComponent <Animator> ().Play ("idle");
	}
	/// <summary>
	/// Plays one of the two bowled clips at random on the batsman's stumps without firing the
	/// stump-hit callback.
	/// </summary>
	public void PlayBowledOutWicketAnimForceFully()
	{
		int rand = UnityEngine.Random.Range (0, 2);
		string animName = rand == 0 ? "bowled02" : "bowled03";
		batsmanEndWicket.GetComponent <Animator> ().Play (animName);
	}

	/// <summary>
	/// Does nothing when the ball hit the bat before an LBW check during fielding or release.
	/// Number 0 breaks the stumps at the end taking the return, falling left-to-right when the
	/// fielder's x is negative. Any other number plays a random bowled clip at the batsman's end.
	/// The callback fires only when that clip is not already playing.
	/// </summary>
	public void playWicketAnim(int _animNO)
	{
		if(ballPhysicsScriptRef.ballHitBatBeforeLBW && coreEngineInterfaceRef != null && (currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.INFIELDING || currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE))
		{
			Debug.Log("NO STUMP ANIMATION - RETURNING DUE TO BAT COLLISION");
			return;
		}

		if(_animNO == 0)
		{
			GameObject stumpGO = atKeepersEnd ? batsmanEndWicket : bowlerEndWicket;

			if(currentFielderObj.transform.position.x < 0)
			{
				if(!stumpGO.GetComponent <Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("LeftToRight"))
				{
					TriggerStumpHit ();
				}
				stumpGO.GetComponent <Animator> ().Play ("LeftToRight");
			}
			else
			{
				if(!stumpGO.GetComponent <Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("RightToLeft"))
				{
					TriggerStumpHit ();
				}
				stumpGO.GetComponent <Animator> ().Play ("RightToLeft");
			}
		}
		else
		{
			int rand = UnityEngine.Random.Range (0, 2);
			string animName = rand == 0 ? "bowled02" : "bowled03";
			if (!batsmanEndWicket.GetComponent <Animator> ().GetCurrentAnimatorStateInfo (0).IsName (animName))
			{
				TriggerStumpHit ();
			}			
			batsmanEndWicket.GetComponent <Animator> ().Play (animName);
		}
	}

	/// <summary>
	/// Turns the keeper to face down the pitch and sets his local x to 0.5, or -0.5 for a
	/// left-handed batsman. His local z depends on the bowler type: -22.3 for fast bowlers, -16.5
	/// for spinners and -19.09 for everyone else.
	/// </summary>
	public void SetKeeperPosition()
	{
		wicketKeeper.GetComponent<IKControlWK> ().setspineAngle (0);
		wicketKeeper.GetComponent<IKControlWK> ().ikActive = false;
		currentFielderObj.GetComponent<Animator>().speed = 1.0f;
		wicketKeeper.transform.rotation = Quaternion.Euler (0f, 0f, 0f);

		if (coreEngineInterfaceRef.getBatsmanLefty ()) {
			wicketKeeper.transform.localPosition = new Vector3 (-0.5f, wicketKeeper.gameObject.transform.localPosition.y, wicketKeeper.gameObject.transform.localPosition.z);
		} else {
			wicketKeeper.transform.localPosition = new Vector3 (0.5f, wicketKeeper.gameObject.transform.localPosition.y, wicketKeeper.gameObject.transform.localPosition.z);
		}
		if (coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_1 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_2 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_3 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_LEFTY) {
			wicketKeeper.transform.localPosition = new Vector3 (wicketKeeper.gameObject.transform.localPosition.x, wicketKeeper.gameObject.transform.localPosition.y, -22.3f);
		}else if (coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_1 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_2 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_LEFTY_1 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_1 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_2 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_1 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_2) {
			wicketKeeper.transform.localPosition = new Vector3 (wicketKeeper.gameObject.transform.localPosition.x, wicketKeeper.gameObject.transform.localPosition.y, -16.5f);
		} else {
			wicketKeeper.transform.localPosition = new Vector3 (wicketKeeper.gameObject.transform.localPosition.x, wicketKeeper.gameObject.transform.localPosition.y, -19.09f);
		}
	}

	/// <summary>
	/// The keeper's stump target comes from the ball's end position, or from 80 times its direction
	/// on a boundary, flattened to y 0. Nothing changes when either coordinate is -99. The keeper
	/// looks at the point, the yaw is folded into -180..180 and then bucketed into 45° sectors, and
	/// finally he is turned to face the origin.
	/// </summary>
	private void getNearStumpPos()
	{
		Vector3 stumpPos = coreFieldingScriptRef.ballEndPos;
		if (coreFieldingScriptRef.isFourOn || coreFieldingScriptRef.isSixOn) {
			stumpPos = coreFieldingScriptRef.ballDirection * 80;

		}
		stumpPos.y = 0;
		float rotAngle = 0;
		if (stumpPos.x != -99f && stumpPos.z != -99f) {
			wicketKeeper.transform.LookAt (stumpPos);
			rotAngle = wicketKeeper.transform.rotation.eulerAngles.y;
			if (rotAngle > 180) {
				rotAngle = rotAngle - 360;
			}

			// Example: a look yaw of 300 folds to -60, which falls in the -78 to -22 sector,
			// giving the target (0.4, y, -14.36) and rotation -45.
			if (rotAngle >= -22 && rotAngle <= 22) {
				targetPos = new Vector3 (0f, coreEngineInterfaceRef.getFielderY(), -14.41f);
				keeperTargetRotation = 0;
			} else if (rotAngle > 22 && rotAngle <= 78) {
				targetPos = new Vector3 (-0.72f, coreEngineInterfaceRef.getFielderY(), -14.04f);

				keeperTargetRotation = 45;

			} else if (rotAngle > 78 && rotAngle < 110) {
				targetPos = new Vector3 (-0.85f, coreEngineInterfaceRef.getFielderY(), -13.63f);
				keeperTargetRotation = 90;

			} else if (rotAngle > 110) {
				targetPos = new Vector3 (-0.34f, coreEngineInterfaceRef.getFielderY(), -12.910001f);

				keeperTargetRotation = 135;

			} else if (rotAngle < -22 && rotAngle >= -78) {
				targetPos = new Vector3 (0.4f, coreEngineInterfaceRef.getFielderY(), -14.36f);

				keeperTargetRotation = -45;

			} else if (rotAngle < -78 && rotAngle > -100) {
				targetPos = new Vector3 (0.85f, coreEngineInterfaceRef.getFielderY(), -13.63f);
				keeperTargetRotation = -90;

			} else if (rotAngle < -100) {
				targetPos = new Vector3 (0.706f, coreEngineInterfaceRef.getFielderY(), -13.3f);
				keeperTargetRotation = -135;

			}
			print ("Keeper Target Position " + keeperTargetRotation+"_rotY " + rotAngle);
			wicketKeeper.transform.LookAt (new Vector3 (0f, 0f, 0f));
		}
	}

	/// <summary>
	/// Bowler version in 90° sectors. The rotation starts at 180, and targetPosBowler stays
	/// unchanged when the end position has a -99 coordinate. Example: a yaw of 200 folds to -160,
	/// which is below -135, giving (0, y, 14.31) and rotation 180.
	/// </summary>
	private void getNearStumpPosBowler()
	{
		float _rotY=0;
		bowlerTargetRotation = 180;
		if (coreFieldingScriptRef.ballEndPos.x != -99f && coreFieldingScriptRef.ballEndPos.z != -99f) {
		  

			currentBowlerObj.transform.LookAt (coreFieldingScriptRef.ballEndPos);
			_rotY = currentBowlerObj.transform.rotation.eulerAngles.y;
			if (_rotY > 180) {
				_rotY = _rotY - 360;
			}
			if (_rotY >= -45 && _rotY <= 45) {				
				targetPosBowler = new Vector3 (0.0f, coreEngineInterfaceRef.getFielderY(), 12.79f);
				bowlerTargetRotation = 0;

			} else if (_rotY > 45 && _rotY <= 135) {
				targetPosBowler = new Vector3 (-0.85f, coreEngineInterfaceRef.getFielderY(), 13.57f);
				bowlerTargetRotation = 90;

			} else if (_rotY < -45 && _rotY >=-135) {
				targetPosBowler = new Vector3 (+0.85f, coreEngineInterfaceRef.getFielderY(), 13.57f);
				bowlerTargetRotation = -90;

			} else if ((_rotY > 135 && _rotY < 225) || _rotY < -135) {
				targetPosBowler = new Vector3 (0.0f, coreEngineInterfaceRef.getFielderY(), 14.31f);
				bowlerTargetRotation = 180;
			}
			print("_rotY "+ _rotY+ "bowlerTargetRotation "+ bowlerTargetRotation+ "targetPosBowler " + targetPosBowler);
		}
	}

	/// <summary>
	/// Maps a yaw key from the stump approach to a fixed replay spot. Any key other than the six
	/// listed falls to the default spot, which also zeroes the object's rotation.
	/// </summary>
	public Vector3 thirdUpmierPos(int _rot, GameObject _obj)
	{
		Vector3 wicketPos;
		switch (_rot) {

		default:
			wicketPos = new Vector3 (0.77f, coreEngineInterfaceRef.getFielderY(), -14.12f);
			_obj.transform.rotation = Quaternion.Euler (0f, 0f, 0f);
			break;
		case 45:

			wicketPos = new Vector3 (0.19f, coreEngineInterfaceRef.getFielderY(), -14.50f);
			break;
		case 90:

			wicketPos = new Vector3 (-0.577f, coreEngineInterfaceRef.getFielderY(), -14.38f);
			break;
		case 135:

			wicketPos = new Vector3 (-1.04f, coreEngineInterfaceRef.getFielderY(), -13.72f);
			break;
		case -45:

			wicketPos = new Vector3 (0.99f, coreEngineInterfaceRef.getFielderY(), -13.38f);
			break;
		case -90:
			wicketPos = new Vector3 (0.57f, coreEngineInterfaceRef.getFielderY(), -12.88f);
			break;
		case -135:
			wicketPos = new Vector3 (-0.13f, coreEngineInterfaceRef.getFielderY(), -12.74f);
			break;
		}
		return wicketPos;

	}
		

	/// <summary>
	/// Resets spine IK and animation speed, then plays the crouch matching the bowler type. The
	/// fast and medium crouches are skipped when the keeper is the fielder. The spinner crouch
	/// plays on currentFielderObj, which may be the bowler.
	/// </summary>
	private void playWkAnims()
	{
		wicketKeeper.GetComponent<IKControlWK> ().setspineAngle (0);
		wicketKeeper.GetComponent<IKControlWK> ().ikActive = false;

		currentFielderObj.GetComponent<Animator>().speed = 1.0f;
		if (coreFieldingScriptRef.fielderIsWicketKeeper) {
			currentFielderObj.transform.rotation = Quaternion.Euler (currentFielderObj.transform.rotation.eulerAngles.x, 180f, currentFielderObj.transform.rotation.eulerAngles.z); 
		}

		if (coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_1 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_2 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_3 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_LEFTY ) {
			if(!coreFieldingScriptRef.fielderIsWicketKeeper){
				wicketKeeper.GetComponent<Animator> ().Play ("crowch_for_faster");
			}
			checkWkAnimOver=true;


		} else if (coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_1||coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_2 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_LEFTY_1 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_1 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_2 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_1 || coreEngineInterfaceRef.CEI_getBowlerTypeId () == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_2) {
			Debug.Log ("C2 ");
			if(!coreFieldingScriptRef.isSixOn || (!coreFieldingScriptRef.isFourOn && !coreFieldingScriptRef.fielderIsWicketKeeper)){
				currentFielderObj.GetComponent<Animator> ().Play ("crowch_for_spinner");
			}
			checkWkAnimOver=true;
		} else {
			if(!coreFieldingScriptRef.fielderIsWicketKeeper){
				wicketKeeper.GetComponent<Animator> ().Play ("crowch_for_faster");
			}
			checkWkAnimOver=true;
		}		
	}
	/// <summary>
	/// Compares layer 0's normalized time, which passes 1 on later loops, against checkTime. For
	/// example, 0.5 is true from halfway through the first play onward.
	/// </summary>
	private bool AnimOverStatus(GameObject wk,float checkTime)
	{	
		bool status=false;

		if(wk.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).normalizedTime >= checkTime)
		{
			status=true;
		}
		return status;
	}

	/// <summary>
	/// Stores the delivery name that Update tests for "Wide" after release.
	/// </summary>
	public void setCurrDelivery(string val)
	{
		currDelivery = val;
	}
}
