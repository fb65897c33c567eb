/*
 * Drives the main match camera through each phase of a delivery. Each frame it picks either a
 * fixed shot or a smoothed follow shot from the engine's game state. updateCameraSysytem is the
 * per-frame entry point: it stores the ball position, then hands off to a fixed-pose method, the
 * replay director, the fielding follow camera, the sliding bowling camera or the two-stage run-up
 * lerp. Other scripts push data in through setters such as setFielderPos, setCamVals and
 * triggerfollowCamStatus, and the reset methods re-arm one-shot flags between balls. Update
 * separately swaps to the user-control camera and blinks a replay or free-hit label.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CoreCameraScript : MonoBehaviour
{
	/// <summary>
	/// Only switched on and off here: runningCam shows it outside replays, and resets and most
	/// fixed shots hide it.
	/// </summary>
	public Camera runCam;

	/// <summary>
	/// Enabled by Update, together with disabling runCam and mainCamera, when the game state
	/// becomes USER_CONTROL_ON.
	/// </summary>
	public Camera userControlCamera;

	/// <summary>
	/// Update sets this label's text and visibility, and Blink flashes it by toggling its scale.
	/// </summary>
	public GameObject replayTxt;

	/// <summary>
	/// Every shot method moves this camera. Awake replaces any Inspector value with
	/// CMainCamera.Cam.
	/// </summary>
	public Camera mainCamera;

	public Transform _OffscreenMarker;

	/// <summary>
	/// Position buffer. updateBowlingCam slides it along z, and the fixed-pose methods write it and
	/// then apply it. The reset methods rebuild it at bowlerCamPos.z.
	/// </summary>
	private Vector3 camPos;

	/// <summary>
	/// Set by triggerfollowCamStatus and cleared by both reset methods. While it is true and no
	/// earlier branch in updateCameraSysytem matches, the fielding follow camera runs.
	/// </summary>
	private bool followCamStatus;

	/// <summary>
	/// When true and holdCam is false, updateBowlingCam slides camPos.z downward until it reaches
	/// 38.9.
	/// </summary>
	private bool followBowlerCam;

	public CoreEngineInterfaceScript coreEngineInterfaceRef;

	/// <summary>
	/// Rate of the first run-up lerp stage, and also the z speed of updateBowlingCam. CameraVals
	/// overwrites it with 0.3 whenever it runs.
	/// </summary>
	private float bowlerCamSpeed;

	/// <summary>
	/// Rate of the second run-up lerp stage, set only by CameraVals.
	/// </summary>
	private float bowlerCamSpeed1;

	private float distanceFromBounce;

	/// <summary>
	/// When true, updateBowlingCam keeps camPos.z where it is.
	/// </summary>
	private bool holdCam;

	/// <summary>
	/// Field of view at the start of the run-up shot, at the end of stage one and at the end of
	/// stage two.
	/// </summary>
	private float bowlerFov;

	private float bowlerFov1;

	private float bowlerFov2;

	/// <summary>
	/// start1 selects lerp stage one and start2 selects stage two. With both false, the run-up
	/// camera holds its last lerped pose.
	/// </summary>
	private bool start1;

	private bool start2;

	/// <summary>
	/// When true, updateCameraSysytem uses the sliding fixed-angle bowling camera instead of the
	/// run-up lerp, and setCamVals skips CameraVals.
	/// </summary>
	private bool setOldBowling;

	/// <summary>
	/// Fetched from the engine interface the first time resetCameraSystem runs; Start calls it, so
	/// the replay and fielding shots depend on that call.
	/// </summary>
	private CoreFieldingScript coreFieldingScriptRef;

	/// <summary>
	/// Square render target sized by QualitySettingHandler.RTLevel, with a 16-bit depth buffer,
	/// created in Start.
	/// </summary>
	private RenderTexture mThirdUmpireReplayRT;

	private bool mCamState;

	/// <summary>
	/// Guards the single switch to the user-control camera. resetCameraWait and
	/// ResetWaitForStartBowling re-arm it.
	/// </summary>
	private bool doOnceChangeCamera;

	/// <summary>
	/// Runs from 0 to 1.5 seconds while the label is shown, then wraps back to 0.
	/// </summary>
	private float blinkTimer;

	private int ballSide;

	private bool keeperCameraOn;

	/// <summary>
	/// Ids accepted by SetSpyderCam. Any other value leaves the camera unchanged.
	/// </summary>
	public const int LEFT_BOTTOM_SPYDERCAM = 0;

	public const int LEFT_TOP_SPYDERCAM = 1;

	public const int RIGHT_BOTTOM_SPYDERCAM = 2;

	public const int RIGHT_TOP_SPYDERCAM = 3;

	public const int BOWLER_SPYDERCAM = 4;

	/// <summary>
	/// When true, triggerfollowCamStatus ignores every call, so the follow camera is not started.
	/// </summary>
	public bool _ForceFullyStopFollowingCamAfterBallBatHit;

	/// <summary>
	/// Smoothed ball position used as the look target by the catch and general fielding shots.
	/// </summary>
	private Vector3 currBallPos;

	private bool dooncereplay;

	/// <summary>
	/// Progress of each lerp stage, from 0 upward. Vector3.Lerp and Mathf.Lerp clamp values above
	/// 1.
	/// </summary>
	private float lerpTimer;

	private float lerpTimer1;

	private int initialSetup;

	private bool delayCameraSwitch;

	/// <summary>
	/// Phases of updateFieldingCam, entered in this order: bowlingCameraOn, then inner circle, then
	/// outer circle.
	/// </summary>
	private bool innerCircleCameraOn;

	private bool outerCircleCameraOn;

	private bool doOnceInnerCircleCameraOn;

	private bool doOnceOuterCircleCameraOn;

	private bool bowlingCameraOn;

	/// <summary>
	/// Seconds spent in the bowling phase of updateFieldingCam.
	/// </summary>
	private float bowlingCameraCounter;

	private float fieldingTimer;

	private bool dooncegeneralfield;

	/// <summary>
	/// Random integer from 0 to 19; the int overload of Random.Range excludes its maximum. Start
	/// rolls it, and it is rolled again once per replayed delivery. The four and six cameras split
	/// shots at thresholds 2 and 5, and a value above 5 lets a six replay jump straight to the six
	/// camera.
	/// </summary>
	private int randCam;

	private bool starightSixCam;

	/// <summary>
	/// Makes updateSixCam snap the field of view to 90 once per delivery. Re-armed in
	/// WAITFORSTARTBOWLING.
	/// </summary>
	private bool doOnceSixCamera;

	private bool doOnceThirdUmpire;

	/// <summary>
	/// Snapshot of fielder data pushed by setFielderPos.
	/// </summary>
	private Vector3 currFielderPos;

	private bool ballCanBeCaught;

	private bool ballFielded;

	private float fielderDistWithBall;

	private bool isSixOn;

	private bool isFourOn;

	/// <summary>
	/// Selects the framing in updateCatchCam, which handles ids 0 to 9.
	/// </summary>
	private int fielderCatchAnimId;

	private Vector3 strikerPos;

	private float swipeAngle;

	/// <summary>
	/// Zeroed by ResetWaitForStartBowling and loaded from the fielding script during replays.
	/// SetKeeperCameraOn measures the ball's travel direction from this point.
	/// </summary>
	public Vector3 ballfirstBouncePos = Vector3.zero;

	/// <summary>
	/// A value of -1 means no swipe area. resetCameraSystem restores it.
	/// </summary>
	private int swipeArea = -1;

	/// <summary>
	/// Start, middle and end poses of the run-up shot. CameraVals fills them according to the
	/// bowler type.
	/// </summary>
	private Vector3 bowlerCamPos = Vector3.zero;

	private Vector3 bowlerCamPos1 = Vector3.zero;

	private Vector3 bowlerCamPos2 = Vector3.zero;

	private Vector3 bowlerCamRot = Vector3.zero;

	private Vector3 bowlerCamRot1 = Vector3.zero;

	private Vector3 bowlerCamRot2 = Vector3.zero;

	/// <summary>
	/// camOnWicket reads camOnWicketRot and camOnWicketFov, but positions the camera with a literal
	/// equal to this default.
	/// </summary>
	public Vector3 camOnWicketPos = new Vector3(-0.008f, 0.9f, -15.05f);

	public Vector3 camOnWicketRot = new Vector3(0f, 0f, 0f);

	public float camOnWicketFov = 42f;

	/// <summary>
	/// camOnUmpireHat applies all three of these fields.
	/// </summary>
	public Vector3 camOnUmpireHatPos = new Vector3(0.038f, 2.275f, 16.987f);

	public Vector3 camOnUmpireHatRot = new Vector3(0f, 180f, 0f);

	public float camOnUmpireHatFov = 8f;

	public Vector3 camOCC1Pos = new Vector3(-40f, 13f, 80f);

	public float camOCC1Fov = 11f;

	public Vector3 camOCC2Pos = new Vector3(-80f, 13f, -12f);

	public float camOCC2Fov = 11f;

	public Vector3 camOCC3Pos = new Vector3(-40f, 13f, -80f);

	public float camOCC3Fov = 11f;

	public Vector3 camOCC4Pos = new Vector3(40f, 13f, -80f);

	public float camOCC4Fov = 11f;

	public Vector3 camOCC5Pos = new Vector3(80f, 13f, -12f);

	public float camOCC5Fov = 11f;

	public Vector3 camOCC6Pos = new Vector3(40f, 13f, 80f);

	public float camOCC6Fov = 11f;

	public Vector3 camICPos = new Vector3(0f, 13f, 70f);

	public float camICFov = 20f;

	public Vector3 camBFR1Pos = new Vector3(11f, 3.5f, 2f);

	public Vector3 camBFR1Rot = new Vector3(0f, -45f, 0f);

	public float camBFR1Fov = 35f;

	public Vector3 camBFR2Pos = new Vector3(13f, 3.5f, 21f);

	public Vector3 camBFR2Rot = new Vector3(0f, 135f, 0f);

	public float camBFR2Fov = 35f;

	public Vector3 camBFR3Pos = new Vector3(-13f, 3.5f, 21f);

	public Vector3 camBFR3Rot = new Vector3(0f, 135f, 0f);

	public float camBFR3Fov = 35f;

	public Vector3 camBFR4Pos = new Vector3(-11f, 3.5f, 2f);

	public Vector3 camBFR4Rot = new Vector3(0f, 45f, 0f);

	public float camBFR4Fov = 35f;

	public Vector3 camBFR5Pos = new Vector3(-13.9f, 6.5f, 12.43f);

	public Vector3 camBFR5Rot = new Vector3(16.28f, 90f, 0f);

	public float camBFR5Fov = 35f;

	public Vector3 camBFR6Pos = new Vector3(13.9f, 6.5f, 12.43f);

	public Vector3 camBFR6Rot = new Vector3(16.28f, 270f, 0f);

	public float camBFR6Fov = 35f;

	/// <summary>
	/// SetKeeperCameraOn prints camKR1 to camKR6 only for logging and places the camera with its
	/// own literals. Only camKR7Pos and the x and y of camKR7Rot are applied.
	/// </summary>
	public Vector3 camKR1Pos = new Vector3(-5.65f, 3.07f, -6.35f);

	public Vector3 camKR1Rot = new Vector3(15f, -135f, 0f);

	public float camKR1Fov = 35f;

	public Vector3 camKR2Pos = new Vector3(-5.65f, 3.07f, -18.65f);

	public Vector3 camKR2Rot = new Vector3(15f, 45f, 0f);

	public float camKR2Fov = 35f;

	public Vector3 camKR3Pos = new Vector3(-5.65f, 3.07f, -18.65f);

	public Vector3 camKR3Rot = new Vector3(15f, 45f, 0f);

	public float camKR3Fov = 35f;

	public Vector3 camKR4Pos = new Vector3(-5.65f, 3.07f, -6.35f);

	public Vector3 camKR4Rot = new Vector3(15f, -135f, 0f);

	public float camKR4Fov = 35f;

	public Vector3 camKR5Pos = new Vector3(-8.83f, 3.99f, -9.63f);

	public Vector3 camKR5Rot = new Vector3(16.28f, -258f, 0f);

	public float camKR5Fov = 35f;

	public Vector3 camKR6Pos = new Vector3(8.83f, 3.99f, -9.63f);

	public Vector3 camKR6Rot = new Vector3(16.28f, 258f, 0f);

	public float camKR6Fov = 35f;

	public Vector3 camKR7Pos = new Vector3(0f, 3.34f, -20f);

	public Vector3 camKR7Rot = new Vector3(12f, 360f, 0f);

	public float camKR7Fov = 35f;

	/// <summary>
	/// Used by the last branch of updateFourCam with a field of view of 40. The rotation comes from
	/// LookAt there, not from fourCamRot.
	/// </summary>
	public Vector3 fourCamPos1 = new Vector3(-15.75f, 5.8f, 21.7f);

	public Vector3 fourCamRot1 = new Vector3(11.6f, 141.6f, 0f);

	public float fourCamFov1 = 25f;

	public Vector3 fourCamPos2 = new Vector3(15.75f, 5.8f, 21.7f);

	public Vector3 fourCamRot2 = new Vector3(11.6f, -141.6f, 0f);

	public float fourCamFov2 = 25f;

	/// <summary>
	/// Shared by updateFourCam and updateSixCam. Pairs 1/2, 3/4 and 5/6 mirror each other in x.
	/// Rotations are applied only in the six-camera branches that set them.
	/// </summary>
	private Vector3 sixCamPos1 = new Vector3(14.33f, 9.1f, 8.1f);

	private Vector3 sixCamRot1 = new Vector3(19.9f, 213.4f, 0f);

	private float sixCamFov1 = 20f;

	private Vector3 sixCamPos2 = new Vector3(-14.33f, 9.1f, 8.1f);

	private Vector3 sixCamRot2 = new Vector3(19.9f, -213.4f, 0f);

	private float sixCamFov2 = 20f;

	private Vector3 sixCamPos3 = new Vector3(-49f, 7.57f, -3.1f);

	private Vector3 sixCamRot3 = new Vector3(7.5f, -272.9f, 0f);

	private float sixCamFov3 = 20f;

	private Vector3 sixCamPos4 = new Vector3(49f, 7.57f, -3.1f);

	private Vector3 sixCamRot4 = new Vector3(7.5f, 272.9f, 0f);

	private float sixCamFov4 = 20f;

	private Vector3 sixCamPos5 = new Vector3(2.74f, 0.2f, -9.7f);

	private Vector3 sixCamRot5 = new Vector3(-17.61f, -112.8f, 0f);

	private float sixCamFov5 = 60f;

	private Vector3 sixCamPos6 = new Vector3(-2.74f, 0.2f, -9.7f);

	private Vector3 sixCamRot6 = new Vector3(-17.61f, 112.8f, 0f);

	private float sixCamFov6 = 60f;

	private Vector3 sixCamPos7 = new Vector3(0f, 0.26f, -13.2f);

	private Vector3 sixCamRot7 = new Vector3(-20.53f, 0f, 0f);

	private float sixCamFov7 = 75f;

	private float camfov = 15f;

	private float xoff = 10f;

	/// <summary>
	/// Last ball position given to updateCameraSysytem. Read by SetKeeperCameraOn, the fielding
	/// follow camera and the replay look-at.
	/// </summary>
	private Vector3 ballPosition = Vector3.zero;

	/// <summary>
	/// Output of the run-up lerp. It starts at 10 and zero vectors, so the camera sits at the
	/// origin until a stage runs.
	/// </summary>
	private float lerpFov = 10f;

	private Vector3 LerpPos = Vector3.zero;

	private Vector3 LerpRot = Vector3.zero;

	/// <summary>
	/// True means the next replay frame in BOWLERRUN or BALLRELEASE advances to the next replay
	/// shot.
	/// </summary>
	private bool replayBowlerCameDoOnce = true;

	/// <summary>
	/// Starts at -1 so the first replay's increment gives shot 0. Values above 7 wrap to 0, so the
	/// shots cycle from 0 to 7.
	/// </summary>
	private int replayBowlerCamCounter = -1;

	/// <summary>
	/// Smoothed angles for the replay shots. Shots 4 to 6 use only its x component, and they use it
	/// as a yaw.
	/// </summary>
	private Vector3 angReplaySmooth = Vector3.zero;

	/// <summary>
	/// Smoothed look target for the fielding follow camera. triggerfollowCamStatus seeds it.
	/// </summary>
	private Vector3 tempBallPosCamera = Vector3.zero;

	/// <summary>
	/// Null until Start creates the texture.
	/// </summary>
	public RenderTexture pReplayTexture
	{
		get
		{
			return mThirdUmpireReplayRT;
		}
	}

	/// <summary>
	/// Runs before any Start method, so mainCamera is bound before Start or other scripts use it.
	/// </summary>
	private void Awake()
	{
		setMainCamera();
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void Start()
	{
		// Rolls the first shot choice before any delivery.
		randCam = UnityEngine.Random.Range(0, 20);
		runCam.gameObject.SetActive(false);
		resetCameraSystem();
		int num = QualitySettingHandler.RTLevel();
		mThirdUmpireReplayRT = new RenderTexture(num, num, 16);
		// Holds the camera at z 49 and speed 3.5. Unless setOldBowling is set, CameraVals then
		// replaces the position and speed by bowler type.
		setCamVals(3.5f, new Vector3(0f, 0f, 49f), true);
	}

	public void setMainCamera()
	{
		mainCamera = CMainCamera.Cam;
	}

	/// <summary>
	/// Until resetThirdUmpireReplay runs, the main camera renders into the texture instead of the
	/// screen.
	/// </summary>
	public void setThirdUmpireReplay()
	{
		mainCamera.targetTexture = mThirdUmpireReplayRT;
	}

	public void resetThirdUmpireReplay()
	{
		// Clearing the target sends output back to the screen. The explicit Render draws one frame
		// immediately.
		mainCamera.targetTexture = null;
		mainCamera.backgroundColor = Color.black;
		mainCamera.Render();
	}

	public void oldBowling(bool _val)
	{
		setOldBowling = _val;
	}

	private void Update()
	{
		// Runs once per arm. The return skips Blink for that frame.
		if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON && doOnceChangeCamera)
		{
			runCam.gameObject.SetActive(false);
			userControlCamera.gameObject.SetActive(true);
			mainCamera.gameObject.SetActive(false);
			doOnceChangeCamera = false;
			return;
		}
		else if (coreEngineInterfaceRef.CEI_GetGAMESTATE() != CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON)
		{
			// The label is shown for a replay or a free hit. If both are true, the text reads
			// REPLAY.
			if (coreEngineInterfaceRef.CEI_IsReplayOn() || coreEngineInterfaceRef.CEI_getFreeHitStatus())
			{
				replayTxt.gameObject.SetActive(true);
				replayTxt.GetComponent<Text>().text = ((!coreEngineInterfaceRef.CEI_IsReplayOn()) ? "FREE HIT" : "REPLAY");
			}
			else
			{
				replayTxt.gameObject.SetActive(false);
			}
		}
		Blink();
	}

	/// <summary>
	/// Cycle: visible from 0 to 1 second, hidden by zero scale until 1.5, then the timer wraps.
	/// Example: at 1.2 the label is hidden; at 1.6 the timer resets and the label becomes visible
	/// again on the next frame.
	/// </summary>
	private void Blink()
	{
		if (replayTxt.activeSelf)
		{
			blinkTimer += Time.deltaTime;
			if (blinkTimer > 1f && blinkTimer < 1.5f)
			{
				replayTxt.transform.localScale = Vector3.zero;
			}
			else if (blinkTimer > 1.5f)
			{
				blinkTimer = 0f;
			}
			else
			{
				replayTxt.transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}
	}

	/// <summary>
	/// This method only turns the run camera on, and never during a replay.
	/// </summary>
	public void runningCam()
	{
		if (!coreEngineInterfaceRef.CEI_IsReplayOn())
		{
			runCam.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Chooses a fixed close shot from the ball's side, given by the sign of x, and its z band.
	/// Which of the two sets of branches runs depends on whether the keeper is at his end. If no
	/// branch matches, for example when x is 0, position and angles stay at zero, so the camera
	/// goes to the origin with no rotation.
	/// </summary>
	public void SetKeeperCameraOn()
	{
		keeperCameraOn = true;
		innerCircleCameraOn = false;
		outerCircleCameraOn = false;
		Vector3 position = Vector3.zero;
		Vector3 eulerAngles = Vector3.zero;
		if (!coreEngineInterfaceRef.WicketKeeper.GetComponent<WicketKeeperScript>().atKeepersEnd)
		{
			// Bands are tested in order, and the 7 < z < 17 bands win first. Example: a ball at
			// (2, 0, 10) takes this branch, putting the camera at (-8.83, 3.99, 14.63) with yaw
			// -258.
			if (ballPosition.x > 0f && ballPosition.z > 7f && ballPosition.z < 17f)
			{
				print("_inhere1");
				position = new Vector3(-8.83f, 3.99f, 14.63f);
				print("camKR5Pos " + camKR5Pos + " camKR5Rot " + camKR5Rot);
				eulerAngles = new Vector3(16.28f, -258f, 0f);
			}
			else if (ballPosition.x < 0f && ballPosition.z > 7f && ballPosition.z < 17f)
			{
				print("_inhere2");
				position = new Vector3(8.83f, 3.99f, 14.63f);
				print("camKR6Pos " + camKR6Pos + " camKR6Rot " + camKR6Rot);
				eulerAngles = new Vector3(16.28f, 258f, 0f);
			}
			else if (ballPosition.x > 0f && ballPosition.z > 12f)
			{
				print("_inhere3");
				position = new Vector3(-5.65f, 3.07f, 5.35f);
				print("camKR2Pos " + camKR2Pos + " camKR2Rot " + camKR2Rot);
				eulerAngles = new Vector3(15f, 45f, 0f);
			}
			else if (ballPosition.x > 0f && ballPosition.z <= 12f)
			{
				print("_inhere4");
				position = new Vector3(-5.65f, 3.07f, 17.65f);
				print("camKR1Pos " + camKR1Pos + " camKR1Rot " + camKR1Rot);
				eulerAngles = new Vector3(15f, 135f, 0f);
			}
			else if (ballPosition.x < 0f && ballPosition.z < 12f)
			{
				print("_inhere5");
				position = new Vector3(5.65f, 3.07f, 17.65f);
				print("camKR4Pos " + camKR4Pos + " camKR4Rot " + camKR4Rot);
				eulerAngles = new Vector3(15f, -135f, 0f);
			}
			else if (ballPosition.x < 0f && ballPosition.z >= 12f)
			{
				print("_inhere6");
				position = new Vector3(5.65f, 3.07f, 5.35f);
				print("camKR3Pos " + camKR3Pos + " camKR3Rot " + camKR3Rot);
				eulerAngles = new Vector3(15f, -45f, 0f);
			}
			else
			{
				Debug.Log("NO CAMERA " + ballPosition);
			}
		}
		else
		{
			// Angle between the +z axis and the ball's travel from its first bounce. Under 35
			// degrees the straight camera camKR7 is used. A result of exactly 0 fails the test and
			// falls through to the side bands.
			float num = Vector3.Angle(new Vector3(0f, 0f, 0f) - new Vector3(0f, 0f, -12f), ballPosition - ballfirstBouncePos);
			print("_angle  " + num + " ballfirstBouncePos " + ballfirstBouncePos);
			if (num > 0f && num < 35f)
			{
				print("_angle1  " + num + " ballfirstBouncePos1 " + ballfirstBouncePos);
				position = camKR7Pos;
				eulerAngles.y = camKR7Rot.y;
				eulerAngles.x = camKR7Rot.x;
			}
			else if (ballPosition.x > 0f && ballPosition.z > -17f && ballPosition.z < -7f)
			{
				print("_inhere1");
				position = new Vector3(-8.83f, 3.99f, -9.63f);
				print("camKR5Pos " + camKR5Pos + " camKR5Rot " + camKR5Rot);
				eulerAngles = new Vector3(16.28f, -258f, 0f);
			}
			else if (ballPosition.x < 0f && ballPosition.z > -17f && ballPosition.z < -7f)
			{
				print("_inhere2");
				position = new Vector3(8.83f, 3.99f, -9.63f);
				print("camKR6Pos " + camKR6Pos + " camKR6Rot " + camKR6Rot);
				eulerAngles = new Vector3(16.28f, 258f, 0f);
			}
			else if (ballPosition.x > 0f && ballPosition.z > -12f)
			{
				print("_inhere3");
				position = new Vector3(-5.65f, 3.07f, -18.65f);
				print("camKR2Pos " + camKR2Pos + " camKR2Rot " + camKR2Rot);
				eulerAngles = new Vector3(15f, 45f, 0f);
			}
			else if (ballPosition.x > 0f && ballPosition.z < -12f)
			{
				print("_inhere4");
				position = new Vector3(-5.65f, 3.07f, -6.35f);
				print("camKR1Pos " + camKR1Pos + " camKR1Rot " + camKR1Rot);
				eulerAngles = new Vector3(15f, 135f, 0f);
			}
			else if (ballPosition.x < 0f && ballPosition.z < -12f)
			{
				print("_inhere5");
				position = new Vector3(5.65f, 3.07f, -6.35f);
				print("camKR4Pos " + camKR4Pos + " camKR4Rot " + camKR4Rot);
				eulerAngles = new Vector3(15f, -135f, 0f);
			}
			else if (ballPosition.x < 0f && ballPosition.z > -12f)
			{
				print("_inhere6");
				position = new Vector3(5.65f, 3.07f, -18.65f);
				print("camKR3Pos " + camKR3Pos + " camKR3Rot " + camKR3Rot);
				eulerAngles = new Vector3(15f, -45f, 0f);
			}
		}
		// The field of view is 35 in every case.
		mainCamera.fieldOfView = 35f;
		mainCamera.transform.position = position;
		mainCamera.transform.rotation = Quaternion.Euler(eulerAngles);
	}

	/// <summary>
	/// Ids 0 to 3 are corner shots at x and z of ±60 and height 31, pitched 21 degrees, with a yaw
	/// that faces the field centre. For example, id 0 at (60, 31, 60) uses yaw 225, whose forward
	/// direction is (-0.71, 0, -0.71), toward the origin. Id 4 looks down at 47 degrees from height
	/// 41 above z = 52.
	/// </summary>
	public void SetSpyderCam(int _id)
	{
		if (_id == 0)
		{
			mainCamera.fieldOfView = 35f;
			mainCamera.transform.position = new Vector3(60f, 31f, 60f);
			mainCamera.transform.rotation = Quaternion.Euler(21f, 225f, 0f);
		}
		if (_id == 2)
		{
			mainCamera.fieldOfView = 35f;
			mainCamera.transform.position = new Vector3(-60f, 31f, 60f);
			mainCamera.transform.rotation = Quaternion.Euler(21f, 135f, 0f);
		}
		if (_id == 3)
		{
			mainCamera.fieldOfView = 35f;
			mainCamera.transform.position = new Vector3(-60f, 31f, -60f);
			mainCamera.transform.rotation = Quaternion.Euler(21f, 45f, 0f);
		}
		if (_id == 1)
		{
			mainCamera.fieldOfView = 35f;
			mainCamera.transform.position = new Vector3(60f, 31f, -60f);
			mainCamera.transform.rotation = Quaternion.Euler(21f, 315f, 0f);
		}
		if (_id == 4)
		{
			mainCamera.fieldOfView = 35f;
			mainCamera.transform.position = new Vector3(0f, 41f, 52f);
			mainCamera.transform.rotation = Quaternion.Euler(47f, 180f, 0f);
		}
	}

	/// <summary>
	/// Starts ball tracking after contact. It is ignored in WAITFORSTARTBOWLING and when following has been
	/// forcibly stopped. tempBallPosCamera is seeded with the current ball so the smoothed look-at
	/// starts on the ball.
	/// </summary>
	public void triggerfollowCamStatus(Vector3 _ballPos)
	{
		if (!_ForceFullyStopFollowingCamAfterBallBatHit && coreEngineInterfaceRef.CEI_GetGAMESTATE() != CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING)
		{
			followCamStatus = true;
			// With the counter at zero, updateFieldingCam restarts from its first phase. Clearing
			// the circle and keeper flags drops any shot left over from the previous ball.
			bowlingCameraOn = true;
			bowlingCameraCounter = 0f;
			innerCircleCameraOn = false;
			outerCircleCameraOn = false;
			keeperCameraOn = false;
			tempBallPosCamera = _ballPos;
		}
	}

	public void updateCameraSysytem(Vector3 _ballPos)
	{
		// Being in WAITFORSTARTBOWLING re-arms the one-shot third-umpire, six-camera and replay-bowler
		// setups, and restarts the two-stage run-up lerp.
		if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING)
		{
			doOnceThirdUmpire = true;
			doOnceSixCamera = true;
			replayBowlerCameDoOnce = true;
			ResetWaitForStartBowling();
		}
		// Stored before dispatch, so every branch method that reads the field sees this frame's
		// ball.
		ballPosition = _ballPos;
		// Fixed-shot states take priority. After them come replay, then fielding follow, then old
		// bowling, then the run-up lerp.
		if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BATSMAN_CELEBRATION)
		{
			updateBatsmanCelebrationCam();
		}
		else if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BATSMAN_SLEDGING)
		{
			updateBatsmanSledgingCam();
		}
		else if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BATSMAN_STRIKER_NONSTRIKER)
		{
			updateBatsmanStrikerNonStrikerCam();
		}
		else if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLER_FIELD_ADJUST)
		{
			updateBowlerFieldAdjustCam();
		}
		else if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLER_MARKUP)
		{
			updateBowlerMarkupCam();
		}
		else if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLER_REGRET)
		{
			updateBowlerRegretCam();
		}
		else if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.THIRD_UMPIRE_STATE)
		{
			updateThridUmpireCam();
		}
		else if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE)
		{
			updateUmpireCam();
		}
		else if (coreEngineInterfaceRef.CEI_IsReplayOn())
		{
			updateReplayCam(_ballPos);
		}
		else if (followCamStatus)
		{
			updateFieldingCam(_ballPos);
		}
		else if (setOldBowling)
		{
			updateBowlingCam();
		}
		else if ((!coreEngineInterfaceRef.CEI_IsReplayOn() && coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLERRUN) || coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE || coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING)
		{
			updateBowlerRunCam();
		}
	}

	/// <summary>
	/// Two chained lerps. The stage switch is checked before the increment, so a stage ends on the
	/// frame after its timer passes 0.98. With speeds 0.3 and 0.66, stage one lasts about 0.98 /
	/// 0.3 ≈ 3.3 s and stage two about 1.5 s, whatever the frame rate. Because updateCameraSysytem
	/// resets the timers on every WAITFORSTARTBOWLING frame, the camera stays near the start pose
	/// until that state ends.
	/// </summary>
	private void updateBowlerRunCam()
	{
		if (lerpTimer > 0.98f)
		{
			start1 = false;
			start2 = true;
		}
		if (lerpTimer1 > 0.98f)
		{
			start1 = false;
			start2 = false;
		}
		if (start1)
		{
			lerpTimer += Time.deltaTime * bowlerCamSpeed;
			LerpPos = Vector3.Lerp(bowlerCamPos, bowlerCamPos1, lerpTimer);
			LerpRot = Vector3.Lerp(bowlerCamRot, bowlerCamRot1, lerpTimer);
			lerpFov = Mathf.Lerp(bowlerFov, bowlerFov1, lerpTimer);
		}
		else if (start2)
		{
			lerpTimer1 += Time.deltaTime * bowlerCamSpeed1;
			LerpPos = Vector3.Lerp(bowlerCamPos1, bowlerCamPos2, lerpTimer1);
			LerpRot = Vector3.Lerp(bowlerCamRot1, bowlerCamRot2, lerpTimer1);
			lerpFov = Mathf.Lerp(bowlerFov1, bowlerFov2, lerpTimer1);
		}
		mainCamera.transform.position = LerpPos;
		mainCamera.transform.rotation = Quaternion.Euler(LerpRot);
		// The field of view is applied only while lerpFov is above 0.3.
		if ((double)lerpFov > 0.3)
		{
			mainCamera.fieldOfView = lerpFov;
		}
	}

	/// <summary>
	/// The field of view stays at 10 and the angle at pitch 9.2, yaw 180. camPos.z falls at
	/// bowlerCamSpeed units per second until it is clamped at 38.9. Example: from 49 at 3.5 per
	/// second, the clamp is reached after about 2.9 s.
	/// </summary>
	private void updateBowlingCam()
	{
		if (followBowlerCam)
		{
			if (camPos.z <= 38.9f)
			{
				camPos.z = 38.9f;
			}
			else if (!holdCam)
			{
				camPos.z -= Time.deltaTime * bowlerCamSpeed;
			}
		}
		mainCamera.fieldOfView = 10f;
		mainCamera.transform.position = camPos;
		mainCamera.transform.rotation = Quaternion.Euler(new Vector3(9.2f, 180f, 0f));
	}

	private void updateReplayCam(Vector3 _ballPos)
	{
		// Loads the bounce point of the ball being replayed, for SetKeeperCameraOn.
		ballfirstBouncePos = coreFieldingScriptRef.getPreviousFirstBouncePos();
		// A bowled replay at ball release plays at half speed on the wicket shot. Time.timeScale
		// is global, and this method sets it back to 1 in its run-up branch.
		if (coreEngineInterfaceRef.CEI_IsReplayOn() && coreEngineInterfaceRef.getCEIOutState() == CoreEngineInterfaceScript.CEI_OUTSTATE.OUTBOWLED && coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE)
		{
			Time.timeScale = 0.5f;
			camOnWicket();
			return;
		}
		if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLERRUN || coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE)
		{
			// This uses the randCam rolled for the previous replay, because the reroll below comes
			// after this test.
			if (isSixOn && randCam > 5)
			{
				updateSixCam(_ballPos);
				return;
			}
			delayCameraSwitch = false;
			Time.timeScale = 1f;
			bool flag = true;
			// Runs once per replayed delivery: advances the shot counter, rerolls randCam, and
			// presets the field of view and start yaw for the panning shots.
			if (replayBowlerCameDoOnce)
			{
				replayBowlerCameDoOnce = false;
				replayBowlerCamCounter++;
				if (replayBowlerCamCounter > 7)
				{
					replayBowlerCamCounter = 0;
				}
				randCam = UnityEngine.Random.Range(0, 20);
				if (replayBowlerCamCounter == 1)
				{
					mainCamera.fieldOfView = 22f;
				}
				else
				{
					mainCamera.fieldOfView = 15f;
				}
				if (replayBowlerCamCounter == 4)
				{
					angReplaySmooth.x = 74f;
				}
				if (replayBowlerCamCounter == 5)
				{
					angReplaySmooth.x = 120f;
				}
				if (replayBowlerCamCounter == 7)
				{
					mainCamera.fieldOfView = 48f;
				}
				if (replayBowlerCamCounter == 6)
				{
					angReplaySmooth.x = 330f;
				}
				if (replayBowlerCamCounter == 8)
				{
					if (coreEngineInterfaceRef.WicketKeeper.GetComponent<WicketKeeperScript>().isSpinBall)
					{
						angReplaySmooth.x = 273f;
					}
					else
					{
						angReplaySmooth.x = 284f;
					}
				}
			}
			else if (replayBowlerCamCounter == 2 || replayBowlerCamCounter == 3)
			{
				mainCamera.transform.LookAt(ballPosition);
				angReplaySmooth = mainCamera.transform.rotation.eulerAngles;
			}
			// The bowler's spine bone anchors shots 0 and 1 along z. Example: with the spine at z
			// 30, shot 0 sits at z 50.
			Vector3 position = coreFieldingScriptRef.fielders[coreEngineInterfaceRef.CEI_GetBowlerId()].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position;
			if (replayBowlerCamCounter == 0)
			{
				mainCamera.transform.position = new Vector3(4.9f, 4.9f, position.z + 20f);
				mainCamera.transform.rotation = Quaternion.Euler(new Vector3(7.4f, 187f, 0f));
			}
			else if (replayBowlerCamCounter == 1)
			{
				mainCamera.transform.position = new Vector3(37.4f, 8.2f, position.z + 25f);
				mainCamera.transform.rotation = Quaternion.Euler(new Vector3(7.4f, 225f, 0f));
			}
			else if (replayBowlerCamCounter == 2)
			{
				mainCamera.transform.position = new Vector3(-9f, 8.2f, -50f);
				mainCamera.transform.LookAt(ballPosition);
				// Exponential approach at about 4.95 per second. Only the y angle is applied;
				// pitch stays at 9.4 and roll at 0.
				angReplaySmooth.x += (mainCamera.transform.rotation.eulerAngles.x - angReplaySmooth.x) * 0.99f * Time.deltaTime * 5f;
				angReplaySmooth.y += (mainCamera.transform.rotation.eulerAngles.y - angReplaySmooth.y) * 0.99f * Time.deltaTime * 5f;
				angReplaySmooth.z += (mainCamera.transform.rotation.eulerAngles.z - angReplaySmooth.z) * 0.99f * Time.deltaTime * 5f;
				if (flag)
				{
					mainCamera.transform.rotation = Quaternion.Euler(new Vector3(9.4f, angReplaySmooth.y, 0f));
				}
				else
				{
					mainCamera.transform.rotation = Quaternion.Euler(new Vector3(9.4f, mainCamera.transform.rotation.eulerAngles.y, 0f));
				}
			}
			else if (replayBowlerCamCounter == 3)
			{
				mainCamera.transform.position = new Vector3(0f, 8.1f, -54.5f);
				mainCamera.transform.LookAt(ballPosition);
				angReplaySmooth.x += (mainCamera.transform.rotation.eulerAngles.x - angReplaySmooth.x) * 0.99f * Time.deltaTime * 5f;
				angReplaySmooth.y += (mainCamera.transform.rotation.eulerAngles.y - angReplaySmooth.y) * 0.99f * Time.deltaTime * 5f;
				angReplaySmooth.z += (mainCamera.transform.rotation.eulerAngles.z - angReplaySmooth.z) * 0.99f * Time.deltaTime * 5f;
				if (flag)
				{
					mainCamera.transform.rotation = Quaternion.Euler(new Vector3(9.4f, angReplaySmooth.y, 0f));
				}
				else
				{
					mainCamera.transform.rotation = Quaternion.Euler(new Vector3(9.4f, mainCamera.transform.rotation.eulerAngles.y, 0f));
				}
			}
			else if (replayBowlerCamCounter == 4)
			{
				// Shots 4 to 6 pan slowly from their preset yaw toward a target: 74 to 90, 120 to
				// 125, and 330 to 320. At a rate of 0.3, the first step of shot 4 at 60 fps is
				// about 16 × 0.99 × 0.0167 × 0.3 ≈ 0.08 degrees.
				mainCamera.transform.position = new Vector3(-22.4f, 20f, 2f);
				angReplaySmooth.x += (90f - angReplaySmooth.x) * 0.99f * Time.deltaTime * 0.3f;
				mainCamera.transform.rotation = Quaternion.Euler(new Vector3(43f, angReplaySmooth.x, 0f));
				mainCamera.fieldOfView = 48f;
			}
			else if (replayBowlerCamCounter == 5)
			{
				mainCamera.transform.position = new Vector3(-27f, 13f, 35f);
				angReplaySmooth.x += (125f - angReplaySmooth.x) * 0.99f * Time.deltaTime * 0.3f;
				mainCamera.transform.rotation = Quaternion.Euler(new Vector3(18f, angReplaySmooth.x, 0f));
				mainCamera.fieldOfView = 48f;
			}
			else if (replayBowlerCamCounter == 6)
			{
				mainCamera.transform.position = new Vector3(7.37f, 1.14f, -17.7f);
				angReplaySmooth.x += (320f - angReplaySmooth.x) * 0.99f * Time.deltaTime * 0.3f;
				mainCamera.transform.rotation = Quaternion.Euler(new Vector3(-2.7f, angReplaySmooth.x, 0f));
				mainCamera.fieldOfView = 40f;
			}
			else if (replayBowlerCamCounter == 7)
			{
				// A fixed pose while the field of view eases from 48 toward 18.
				mainCamera.transform.position = new Vector3(80.9f, 19.7f, -2f);
				mainCamera.transform.rotation = Quaternion.Euler(new Vector3(9.6f, 271f, 0f));
				mainCamera.fieldOfView += (18f - mainCamera.fieldOfView) * 0.99f * Time.deltaTime * 0.3f;
			}
			return;
		}
		// A delayed call is scheduled on each frame that reaches this point. The first one to fire
		// sets the flag, so the end shots begin about 0.2 s after the replay leaves the run-up
		// states, where the flag was cleared.
		LeanTween.delayedCall(0.2f, delegate
		{
			delayCameraSwitch = true;
		});
		if (!delayCameraSwitch)
		{
			return;
		}
		// A catchable ball or a four uses the four camera, and a six uses the six camera.
		// Otherwise the camera keeps its pose.
		if (coreFieldingScriptRef.ballCanBeCaught)
		{
			updateFourCam(_ballPos);
		}
		else if (coreFieldingScriptRef.isFourOn)
		{
			updateFourCam(_ballPos);
		}
		else if (coreFieldingScriptRef.isSixOn)
		{
			updateSixCam(_ballPos);
		}
	}

	/// <summary>
	/// Phased follow camera. The camera's x and z never change here; it only turns toward a
	/// smoothed ball target, eases its field of view and sinks toward height 12.
	/// </summary>
	private void updateFieldingCam(Vector3 _ballPos)
	{
		if (bowlingCameraOn)
		{
			bowlingCameraCounter += Time.deltaTime;
			// The counter exceeds 0 after its first increment, so the bowling phase lasts a single
			// frame.
			if (bowlingCameraCounter > 0f)
			{
				bowlingCameraOn = false;
				innerCircleCameraOn = true;
				Debug.Log("Bowler CameraOn " + coreEngineInterfaceRef.coreFieldingScriptRef.GetTimeRequiredToField());
			}
			return;
		}
		if (innerCircleCameraOn)
		{
			float num = 0f;
			num = Vector3.Distance(new Vector3(0f, 0f, 0f), ballPosition);
			float num2 = 25f;
			if (coreEngineInterfaceRef.coreFieldingScriptRef.GetTimeRequiredToField() < 3f)
			{
				num2 = 15f;
			}
			if (coreEngineInterfaceRef.coreFieldingScriptRef.GetTimeRequiredToField() < 5f)
			{
				num2 = 20f;
			}
			else
			{
				num2 = 25f;
			}
			num2 = 25f;
			// The target field of view that takes effect is 25. It becomes 30 when the ball lies
			// within 30 degrees of +z as seen from (0, 0, -12), and 20 between 30 and 45 degrees.
			// Example: a ball at (5, 0, 10) gives atan(5 / 22) ≈ 12.8 degrees, so the target is
			// 30.
			bool flag2 = false;
			float num3 = Vector3.Angle(new Vector3(0f, 0f, 0f) - new Vector3(0f, 0f, -12f), ballPosition - new Vector3(0f, 0f, -12f));
			if (num3 < 30f)
			{
				flag2 = true;
				num2 = 30f;
			}
			else if (num3 < 45f)
			{
				flag2 = true;
				num2 = 20f;
			}
			// Moves to the outer phase once the field of view is within 0.2 of its target, the
			// ball is at least 20 from the origin, and it is outside the straight cone.
			if (mainCamera.fieldOfView > num2 - 0.2f)
			{
				Vector3.Distance(coreEngineInterfaceRef.coreFieldingScriptRef.ballEndPos, new Vector3(0f, 0f, 0f));
				if (num >= 20f && !flag2)
				{
					innerCircleCameraOn = false;
					outerCircleCameraOn = true;
				}
			}
			mainCamera.fieldOfView += (num2 - mainCamera.fieldOfView) * 0.99f * Time.deltaTime * 4f;
			// Each axis follows the ball at about 4.95 per second, with a 0.02 dead zone so tiny
			// differences do not move the aim.
			if (Mathf.Abs(tempBallPosCamera.x - ballPosition.x) > 0.02f)
			{
				tempBallPosCamera.x += (ballPosition.x - tempBallPosCamera.x) * 0.99f * Time.deltaTime * 5f;
			}
			if (Mathf.Abs(tempBallPosCamera.y - ballPosition.y) > 0.02f)
			{
				tempBallPosCamera.y += (ballPosition.y - tempBallPosCamera.y) * 0.99f * Time.deltaTime * 5f;
			}
			if (Mathf.Abs(tempBallPosCamera.z - ballPosition.z) > 0.02f)
			{
				tempBallPosCamera.z += (ballPosition.z - tempBallPosCamera.z) * 0.99f * Time.deltaTime * 5f;
			}
			mainCamera.transform.LookAt(tempBallPosCamera);
			// Above 12.2, the height eases toward 12 at about 5.9 per second while x and z stay
			// fixed.
			if (mainCamera.transform.position.y > 12.2f)
			{
				Vector3 position = mainCamera.transform.position;
				position.y += (12f - position.y) * 0.99f * Time.deltaTime * 6f;
				mainCamera.transform.position = new Vector3(mainCamera.transform.position.x, position.y, mainCamera.transform.position.z);
			}
			return;
		}
		if (outerCircleCameraOn)
		{
			// The outer phase eases the field of view toward 20 and tracks like the inner phase.
			// It has no exit and lasts until a reset clears followCamStatus or
			// triggerfollowCamStatus restarts the phases.
			float num4 = 15f;
			if (coreEngineInterfaceRef.coreFieldingScriptRef.GetTimeRequiredToField() < 3f)
			{
				num4 = 10f;
			}
			if (coreEngineInterfaceRef.coreFieldingScriptRef.GetTimeRequiredToField() < 5f)
			{
				num4 = 10f;
			}
			else
			{
				num4 = 15f;
			}
			num4 = 20f;
			mainCamera.fieldOfView += (num4 - mainCamera.fieldOfView) * 0.99f * Time.deltaTime * 4f;
			if (Mathf.Abs(tempBallPosCamera.x - ballPosition.x) > 0.02f)
			{
				tempBallPosCamera.x += (ballPosition.x - tempBallPosCamera.x) * 0.99f * Time.deltaTime * 5f;
			}
			if (Mathf.Abs(tempBallPosCamera.y - ballPosition.y) > 0.02f)
			{
				tempBallPosCamera.y += (ballPosition.y - tempBallPosCamera.y) * 0.99f * Time.deltaTime * 5f;
			}
			if (Mathf.Abs(tempBallPosCamera.z - ballPosition.z) > 0.02f)
			{
				tempBallPosCamera.z += (ballPosition.z - tempBallPosCamera.z) * 0.99f * Time.deltaTime * 5f;
			}
			mainCamera.transform.LookAt(tempBallPosCamera);
			if (mainCamera.transform.position.y > 12.2f)
			{
				Vector3 position2 = mainCamera.transform.position;
				position2.y += (12f - position2.y) * 0.99f * Time.deltaTime * 6f;
				mainCamera.transform.position = new Vector3(mainCamera.transform.position.x, position2.y, mainCamera.transform.position.z);
			}
		}
	}

	/// <summary>
	/// Frames a fielder's catch. The camera is placed on the line from a reference point through
	/// the fielder, at a set distance. Adding the offset puts it beyond the fielder; subtracting it
	/// puts it between the fielder and the reference point. Its height is then flattened. Example
	/// for id 0 with the fielder at (20, 0, 40): the direction (20, -3, 100) normalized and scaled
	/// by 8 is about (1.57, -0.24, 7.84). That places the camera at (21.57, 5, 47.84).
	/// </summary>
	private void updateCatchCam(Vector3 _ballPos)
	{
		if (runCam.gameObject.activeSelf)
		{
			runCam.gameObject.SetActive(false);
		}
		_ = coreFieldingScriptRef.fielders[coreFieldingScriptRef.getFielderId()].transform.position;
		// Time since resetCameraSystem. Ids 1 and 3 to 7 switch from a close shot to a wider one
		// once it passes their threshold.
		fieldingTimer += Time.deltaTime;
		// Eases the look target toward the ball at about 4.95 per second.
		currBallPos.x += (_ballPos.x - currBallPos.x) * 0.99f * Time.deltaTime * 5f;
		currBallPos.y += (_ballPos.y - currBallPos.y) * 0.99f * Time.deltaTime * 5f;
		currBallPos.z += (_ballPos.z - currBallPos.z) * 0.99f * Time.deltaTime * 5f;
		Vector3 vector;
		if (fielderCatchAnimId == 0)
		{
			vector = currFielderPos - new Vector3(0f, 3f, -60f);
			vector.Normalize();
			vector.Scale(new Vector3(8f, 8f, 8f));
			vector = currFielderPos + vector;
			vector.y = 5f;
			mainCamera.fieldOfView = 45f;
			mainCamera.transform.position = vector;
			mainCamera.transform.LookAt(currBallPos);
		}
		if (fielderCatchAnimId == 1)
		{
			// Id 1 starts 2 units in front of the fielder at height 1. After 1 s it moves 13 units
			// toward the far side at z 40.
			if (fieldingTimer >= 1f)
			{
				vector = currFielderPos - new Vector3(0f, 3f, 40f);
				vector.Normalize();
				vector.Scale(new Vector3(13f, 13f, 13f));
				vector = currFielderPos - vector;
				vector.y = 2f;
				mainCamera.fieldOfView = 30f;
				mainCamera.transform.position = vector;
				mainCamera.transform.LookAt(currBallPos);
			}
			else
			{
				vector = currFielderPos - new Vector3(0f, 3f, -12f);
				vector.Normalize();
				vector.Scale(new Vector3(2f, 2f, 2f));
				vector = currFielderPos - vector;
				vector.y = 1f;
				mainCamera.fieldOfView = 15f;
				mainCamera.transform.position = vector;
				mainCamera.transform.LookAt(currBallPos);
			}
		}
		if (fielderCatchAnimId == 2)
		{
			vector = currFielderPos - new Vector3(0f, 3f, 40f);
			vector.Normalize();
			vector.Scale(new Vector3(13f, 13f, 13f));
			vector = currFielderPos - vector;
			vector.y = 2f;
			mainCamera.fieldOfView = 30f;
			mainCamera.transform.position = vector;
			mainCamera.transform.LookAt(currBallPos);
		}
		if (fielderCatchAnimId == 3)
		{
			// Ids 3 to 7 cut to a wider shot that looks at the fielder instead of the ball, after
			// 3, 1.5, 1.5, 2 and 0.5 s respectively.
			if (fieldingTimer >= 3f)
			{
				vector = currFielderPos - new Vector3(0f, 3f, -40f);
				vector.Normalize();
				vector.Scale(new Vector3(8f, 8f, 8f));
				vector = currFielderPos - vector;
				vector.y = 2f;
				mainCamera.fieldOfView = 45f;
				mainCamera.transform.position = vector;
				mainCamera.transform.LookAt(currFielderPos);
			}
			else
			{
				vector = currFielderPos - new Vector3(0f, 3f, -12f);
				vector.Normalize();
				vector.Scale(new Vector3(5f, 5f, 5f));
				vector = currFielderPos - vector;
				vector.y = 1f;
				mainCamera.fieldOfView = 30f;
				mainCamera.transform.position = vector;
				mainCamera.transform.LookAt(currBallPos);
			}
		}
		if (fielderCatchAnimId == 4)
		{
			if (fieldingTimer >= 1.5f)
			{
				vector = currFielderPos - new Vector3(0f, 3f, -40f);
				vector.Normalize();
				vector.Scale(new Vector3(8f, 8f, 8f));
				vector = currFielderPos - vector;
				vector.y = 1f;
				mainCamera.fieldOfView = 45f;
				mainCamera.transform.position = vector;
				mainCamera.transform.LookAt(currFielderPos);
			}
			else
			{
				vector = currFielderPos - new Vector3(0f, 3f, -12f);
				vector.Normalize();
				vector.Scale(new Vector3(5f, 5f, 5f));
				vector = currFielderPos - vector;
				vector.y = 1f;
				mainCamera.fieldOfView = 30f;
				mainCamera.transform.position = vector;
				mainCamera.transform.LookAt(currBallPos);
			}
		}
		if (fielderCatchAnimId == 5)
		{
			if (fieldingTimer >= 1.5f)
			{
				vector = currFielderPos - new Vector3(0f, 3f, -60f);
				vector.Normalize();
				vector.Scale(new Vector3(8f, 8f, 8f));
				vector = currFielderPos - vector;
				vector.y = 1.5f;
				mainCamera.fieldOfView = 45f;
				mainCamera.transform.position = vector;
				mainCamera.transform.LookAt(currFielderPos);
			}
			else
			{
				vector = currFielderPos - new Vector3(0f, 3f, -12f);
				vector.Normalize();
				vector.Scale(new Vector3(5f, 5f, 5f));
				vector = currFielderPos - vector;
				vector.y = 1f;
				mainCamera.fieldOfView = 30f;
				mainCamera.transform.position = vector;
				mainCamera.transform.LookAt(currBallPos);
			}
		}
		if (fielderCatchAnimId == 6)
		{
			if (fieldingTimer >= 2f)
			{
				vector = currFielderPos - new Vector3(0f, 3f, -60f);
				vector.Normalize();
				vector.Scale(new Vector3(13f, 13f, 13f));
				vector = currFielderPos + vector;
				vector.y = 2.5f;
				mainCamera.fieldOfView = 30f;
				mainCamera.transform.position = vector;
				mainCamera.transform.LookAt(currFielderPos);
			}
			else
			{
				vector = currFielderPos - new Vector3(0f, 3f, -12f);
				vector.Normalize();
				vector.Scale(new Vector3(5f, 5f, 5f));
				vector = currFielderPos - vector;
				vector.y = 1f;
				mainCamera.fieldOfView = 30f;
				mainCamera.transform.position = vector;
				mainCamera.transform.LookAt(currBallPos);
			}
		}
		if (fielderCatchAnimId == 7)
		{
			if (fieldingTimer >= 0.5f)
			{
				vector = currFielderPos - new Vector3(0f, 3f, -60f);
				vector.Normalize();
				vector.Scale(new Vector3(8f, 8f, 8f));
				vector = currFielderPos - vector;
				vector.y = 1.5f;
				mainCamera.fieldOfView = 45f;
				mainCamera.transform.position = vector;
				mainCamera.transform.LookAt(currFielderPos);
			}
			else
			{
				vector = currFielderPos - new Vector3(0f, 3f, -12f);
				vector.Normalize();
				vector.Scale(new Vector3(10f, 10f, 10f));
				vector = currFielderPos - vector;
				vector.y = 3f;
				mainCamera.fieldOfView = 45f;
				mainCamera.transform.position = vector;
				mainCamera.transform.LookAt(currBallPos);
			}
		}
		if (fielderCatchAnimId == 8)
		{
			vector = currFielderPos - new Vector3(0f, 3f, -60f);
			vector.Normalize();
			vector.Scale(new Vector3(8f, 8f, 8f));
			vector = currFielderPos + vector;
			vector.y = 5f;
			mainCamera.fieldOfView = 45f;
			mainCamera.transform.position = vector;
			mainCamera.transform.LookAt(currBallPos);
		}
		if (fielderCatchAnimId == 9)
		{
			vector = currFielderPos - new Vector3(0f, 3f, -60f);
			vector.Normalize();
			vector.Scale(new Vector3(8f, 8f, 8f));
			vector = currFielderPos + vector;
			vector.y = 5f;
			mainCamera.fieldOfView = 45f;
			mainCamera.transform.position = vector;
			mainCamera.transform.LookAt(currBallPos);
		}
	}

	/// <summary>
	/// Places the camera 7 units beyond the fielder on the line from (0, 3, -12), at height 3,
	/// looking at the eased ball position.
	/// </summary>
	private void updateGeneralFieldingCam(Vector3 _ballPos)
	{
		fieldingTimer += Time.deltaTime;
		currBallPos.x += (_ballPos.x - currBallPos.x) * 0.99f * Time.deltaTime * 5f;
		currBallPos.y += (_ballPos.y - currBallPos.y) * 0.99f * Time.deltaTime * 5f;
		currBallPos.z += (_ballPos.z - currBallPos.z) * 0.99f * Time.deltaTime * 5f;
		Vector3 vector = currFielderPos - new Vector3(0f, 3f, -12f);
		vector.Normalize();
		vector.Scale(new Vector3(7f, 7f, 7f));
		vector += currFielderPos;
		vector.y = 3f;
		mainCamera.fieldOfView = 45f;
		mainCamera.transform.position = vector;
		mainCamera.transform.LookAt(currBallPos);
	}

	private void updateFourCam(Vector3 _ballPos)
	{
		currBallPos.x += (_ballPos.x - currBallPos.x) * 0.99f * Time.deltaTime * 5f;
		currBallPos.y += (_ballPos.y - currBallPos.y) * 0.99f * Time.deltaTime * 5f;
		currBallPos.z += (_ballPos.z - currBallPos.z) * 0.99f * Time.deltaTime * 5f;
		Vector3 prevVelocity = coreEngineInterfaceRef.getBallPhysicsScript().prevVelocity;
		// Angle between the ball's previous velocity and +z. Above 110 degrees the ball is heading
		// back toward -z, and a wide side camera is placed; later branches may move it again in
		// the same frame.
		float num = Vector3.Angle(new Vector3(0f, 0f, 0f) - new Vector3(0f, 0f, -12f), prevVelocity);
		if (num > 110f)
		{
			if ((double)prevVelocity.x <= 0.0)
			{
				mainCamera.transform.position = sixCamPos4;
				mainCamera.fieldOfView = 35f;
			}
			else if ((double)prevVelocity.x > 0.0)
			{
				mainCamera.transform.position = sixCamPos3;
				mainCamera.fieldOfView = 35f;
			}
		}
		// A randCam of 2 or less uses side cameras 1 and 2, 3 to 5 uses wide cameras 3 and 4, and
		// higher values use fourCam 1 and 2. In each case the pose is set while
		// fieldingTimeCounter is at most 1.5; after that only the field of view eases toward 10.
		if (randCam <= 2)
		{
			if ((double)prevVelocity.x >= 0.0)
			{
				if (coreEngineInterfaceRef.coreFieldingScriptRef.fieldingTimeCounter > 1.5f)
				{
					mainCamera.fieldOfView += (10f - mainCamera.fieldOfView) * 0.99f * Time.deltaTime * 2f;
				}
				else
				{
					mainCamera.transform.position = sixCamPos2;
					mainCamera.fieldOfView = 35f;
				}
			}
			else if ((double)prevVelocity.x < 0.0)
			{
				if (coreEngineInterfaceRef.coreFieldingScriptRef.fieldingTimeCounter > 1.5f)
				{
					mainCamera.fieldOfView += (10f - mainCamera.fieldOfView) * 0.99f * Time.deltaTime * 2f;
				}
				else
				{
					mainCamera.transform.position = sixCamPos1;
					mainCamera.fieldOfView = 35f;
				}
			}
		}
		else if (randCam > 2 && randCam <= 5)
		{
			if ((double)prevVelocity.x <= 0.0)
			{
				if (coreEngineInterfaceRef.coreFieldingScriptRef.fieldingTimeCounter > 1.5f)
				{
					mainCamera.fieldOfView += (10f - mainCamera.fieldOfView) * 0.99f * Time.deltaTime * 2f;
				}
				else
				{
					mainCamera.transform.position = sixCamPos4;
					mainCamera.fieldOfView = 35f;
				}
			}
			else if ((double)prevVelocity.x > 0.0)
			{
				if (coreEngineInterfaceRef.coreFieldingScriptRef.fieldingTimeCounter > 1.5f)
				{
					mainCamera.fieldOfView += (10f - mainCamera.fieldOfView) * 0.99f * Time.deltaTime * 2f;
				}
				else
				{
					mainCamera.transform.position = sixCamPos3;
					mainCamera.fieldOfView = 35f;
				}
			}
		}
		else if ((double)prevVelocity.x < 0.0)
		{
			if (coreEngineInterfaceRef.coreFieldingScriptRef.fieldingTimeCounter > 1.5f)
			{
				mainCamera.fieldOfView += (10f - mainCamera.fieldOfView) * 0.99f * Time.deltaTime * 2f;
			}
			else
			{
				mainCamera.transform.position = fourCamPos2;
				mainCamera.fieldOfView = 40f;
			}
		}
		else if (coreEngineInterfaceRef.coreFieldingScriptRef.fieldingTimeCounter > 1.5f)
		{
			mainCamera.fieldOfView += (10f - mainCamera.fieldOfView) * 0.99f * Time.deltaTime * 2f;
		}
		else
		{
			mainCamera.transform.position = fourCamPos1;
			mainCamera.fieldOfView = 40f;
		}
		// Aims at the raw ball position passed in, not at the eased currBallPos.
		mainCamera.transform.LookAt(_ballPos);
	}

	/// <summary>
	/// Picks a shot from the ball's direction: under 50 degrees from +z counts as straight, 50 to
	/// 180 as square or behind. An angle of exactly 0, 50 or 180 matches neither band, so the pose
	/// stays unchanged.
	/// </summary>
	private void updateSixCam(Vector3 _ballPos)
	{
		Vector3 prevVelocity = coreEngineInterfaceRef.getBallPhysicsScript().prevVelocity;
		float num = Vector3.Angle(new Vector3(0f, 0f, 0f) - new Vector3(0f, 0f, -12f), prevVelocity);
		bool flag = false;
		// Both branches snap to 90, so the first frame of each delivery always starts wide.
		if (doOnceSixCamera)
		{
			doOnceSixCamera = false;
			if (num > 0f && num < 50f)
			{
				mainCamera.fieldOfView = 90f;
			}
			else
			{
				mainCamera.fieldOfView = 90f;
			}
		}
		if (num > 0f && num < 50f)
		{
			// While fielding, the camera moves to the side only after 0.5 s and then eases to 35.
			// Outside fielding, the low camera 7 eases toward 75.
			if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.INFIELDING)
			{
				if (coreEngineInterfaceRef.coreFieldingScriptRef.fieldingTimeCounter > 0.5f)
				{
					mainCamera.transform.position = new Vector3(16.75f, 6.62f, 12.33f);
					mainCamera.fieldOfView += (35f - mainCamera.fieldOfView) * 0.99f * Time.deltaTime * 2f;
					flag = true;
				}
			}
			else
			{
				mainCamera.transform.position = sixCamPos7;
				mainCamera.transform.rotation = Quaternion.Euler(sixCamRot7);
				mainCamera.fieldOfView += (75f - mainCamera.fieldOfView) * 0.99f * Time.deltaTime * 2f;
			}
		}
		else if (num > 50f && num < 180f)
		{
			if (randCam <= 2)
			{
				if ((double)prevVelocity.x >= 0.0)
				{
					mainCamera.transform.position = sixCamPos2;
					mainCamera.fieldOfView = 20f;
				}
				else if ((double)prevVelocity.x < 0.0)
				{
					mainCamera.transform.position = sixCamPos1;
					mainCamera.fieldOfView = 20f;
				}
			}
			else if (num < 110f || (randCam > 2 && randCam <= 5))
			{
				if ((double)prevVelocity.x <= 0.0)
				{
					mainCamera.transform.position = sixCamPos4;
					mainCamera.transform.rotation = Quaternion.Euler(sixCamRot4);
					mainCamera.fieldOfView = 20f;
					flag = true;
				}
				else if ((double)prevVelocity.x > 0.0)
				{
					mainCamera.transform.position = sixCamPos3;
					mainCamera.transform.rotation = Quaternion.Euler(sixCamRot3);
					mainCamera.fieldOfView = 20f;
					flag = true;
				}
			}
			else if ((double)prevVelocity.x >= 0.0)
			{
				if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.INFIELDING)
				{
					if (coreEngineInterfaceRef.coreFieldingScriptRef.fieldingTimeCounter > 0.2f)
					{
						mainCamera.transform.position = new Vector3(16.75f, 6.62f, 12.33f);
						mainCamera.fieldOfView += (35f - mainCamera.fieldOfView) * 0.99f * Time.deltaTime * 2f;
						flag = true;
					}
				}
				else
				{
					mainCamera.transform.position = sixCamPos6;
					mainCamera.transform.rotation = Quaternion.Euler(sixCamRot6);
					mainCamera.fieldOfView += (60f - mainCamera.fieldOfView) * 0.99f * Time.deltaTime * 2f;
				}
			}
			else if ((double)prevVelocity.x < 0.0)
			{
				if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.INFIELDING)
				{
					if (coreEngineInterfaceRef.coreFieldingScriptRef.fieldingTimeCounter > 0.2f)
					{
						mainCamera.transform.position = new Vector3(-16.75f, 6.62f, 12.33f);
						mainCamera.fieldOfView += (35f - mainCamera.fieldOfView) * 0.99f * Time.deltaTime * 2f;
						flag = true;
					}
				}
				else
				{
					mainCamera.transform.position = sixCamPos5;
					mainCamera.transform.rotation = Quaternion.Euler(sixCamRot5);
					mainCamera.fieldOfView += (60f - mainCamera.fieldOfView) * 0.99f * Time.deltaTime * 2f;
				}
			}
		}
		// The && binds tighter than ||. The camera aims at the ball when a branch set flag, or
		// when the state is not BALLRELEASE and randCam is 5 or less; otherwise the preset
		// rotation stays.
		if (coreEngineInterfaceRef.CEI_GetGAMESTATE() != CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE && randCam <= 5 || flag)
		{
			mainCamera.transform.LookAt(_ballPos);
		}
	}

	/// <summary>
	/// Also writes camPos, so a later method that applies camPos starts from this point.
	/// </summary>
	private void camOnUmpireHat()
	{
		mainCamera.transform.rotation = Quaternion.Euler(camOnUmpireHatRot);
		camPos.x = 0.038f;
		camPos.y = 2.275f;
		camPos.z = 16.987f;
		mainCamera.fieldOfView = camOnUmpireHatFov;
		mainCamera.transform.position = camOnUmpireHatPos;
	}

	/// <summary>
	/// Sets the field of view and rotation from fields and the position from a literal. The camPos
	/// values written here differ from that position.
	/// </summary>
	private void camOnWicket()
	{
		mainCamera.transform.rotation = Quaternion.Euler(camOnWicketRot);
		camPos.x = -0.008f;
		camPos.y = 0.993f;
		camPos.z = -13.998f;
		mainCamera.fieldOfView = camOnWicketFov;
		mainCamera.transform.position = new Vector3(-0.008f, 0.9f, -15.05f);
	}

	/// <summary>
	/// Runs every frame in UMPIRE_STATE, so the bowler and both batsmen are moved to height 1000
	/// again on each frame.
	/// </summary>
	private void updateUmpireCam()
	{
		if (runCam.gameObject.activeSelf)
		{
			runCam.gameObject.SetActive(false);
		}
		mainCamera.transform.rotation = Quaternion.Euler(7.22f, 334f, 0f);
		camPos.x = 3.11f;
		camPos.y = 2f;
		camPos.z = 9.79f;
		mainCamera.fieldOfView = 25f;
		mainCamera.transform.position = camPos;
		coreEngineInterfaceRef.coreFieldingScriptRef.fielders[coreEngineInterfaceRef.CEI_GetBowlerId()].transform.position = new Vector3(0f, 1000f, 0f);
		coreEngineInterfaceRef.CoreBattingObj.GetComponent<CoreBattingScript>().GetStrikerBatsman().transform.position = new Vector3(0f, 1000f, 0f);
		coreEngineInterfaceRef.CoreBattingObj.GetComponent<CoreBattingScript>().GetNonStrikerBatsman().transform.position = new Vector3(0f, 1000f, 0f);
	}

	/// <summary>
	/// The same pose as updateBowlerFieldAdjustCam: x 35.07, looking along -x with field of view
	/// 25.
	/// </summary>
	private void updateBowlerMarkupCam()
	{
		if (runCam.gameObject.activeSelf)
		{
			runCam.gameObject.SetActive(false);
		}
		mainCamera.transform.rotation = Quaternion.Euler(9f, 270f, 0f);
		camPos.x = 35.07f;
		camPos.y = 7.93f;
		camPos.z = 31f;
		mainCamera.fieldOfView = 25f;
		mainCamera.transform.position = camPos;
	}

	private void updateBowlerFieldAdjustCam()
	{
		if (runCam.gameObject.activeSelf)
		{
			runCam.gameObject.SetActive(false);
		}
		mainCamera.transform.rotation = Quaternion.Euler(9f, 270f, 0f);
		camPos.x = 35.07f;
		camPos.y = 7.93f;
		camPos.z = 31f;
		mainCamera.fieldOfView = 25f;
		mainCamera.transform.position = camPos;
	}

	/// <summary>
	/// Mirrors the batsman shots below: x 20.07 with yaw 270, against x -20.07 with yaw 90, both
	/// with field of view 15.
	/// </summary>
	private void updateBowlerRegretCam()
	{
		if (runCam.gameObject.activeSelf)
		{
			runCam.gameObject.SetActive(false);
		}
		mainCamera.transform.rotation = Quaternion.Euler(9f, 270f, 0f);
		camPos.x = 20.07f;
		camPos.y = 3.93f;
		camPos.z = 5f;
		mainCamera.fieldOfView = 15f;
		mainCamera.transform.position = camPos;
	}

	private void updateBatsmanCelebrationCam()
	{
		if (runCam.gameObject.activeSelf)
		{
			runCam.gameObject.SetActive(false);
		}
		mainCamera.transform.rotation = Quaternion.Euler(9f, 90f, 0f);
		camPos.x = -20.07f;
		camPos.y = 3.93f;
		camPos.z = 5f;
		mainCamera.fieldOfView = 15f;
		mainCamera.transform.position = camPos;
	}

	private void updateBatsmanSledgingCam()
	{
		if (runCam.gameObject.activeSelf)
		{
			runCam.gameObject.SetActive(false);
		}
		mainCamera.transform.rotation = Quaternion.Euler(9f, 90f, 0f);
		camPos.x = -20.07f;
		camPos.y = 3.93f;
		camPos.z = 5f;
		mainCamera.fieldOfView = 15f;
		mainCamera.transform.position = camPos;
	}

	private void updateBatsmanStrikerNonStrikerCam()
	{
		if (runCam.gameObject.activeSelf)
		{
			runCam.gameObject.SetActive(false);
		}
		mainCamera.transform.rotation = Quaternion.Euler(9f, 90f, 0f);
		camPos.x = -20.07f;
		camPos.y = 3.93f;
		camPos.z = 5f;
		mainCamera.fieldOfView = 15f;
		mainCamera.transform.position = camPos;
	}

	/// <summary>
	/// On the first frame the field of view is set to 60; it then eases toward 22 at about 3.5 per
	/// second. The side of the pitch, positive or negative x, depends on whether the keeper is at
	/// his end.
	/// </summary>
	private void updateThridUmpireCam()
	{
		if (doOnceThirdUmpire)
		{
			doOnceThirdUmpire = false;
			mainCamera.fieldOfView = 60f;
		}
		else
		{
			mainCamera.fieldOfView += (22f - mainCamera.fieldOfView) * 0.99f * Time.deltaTime * 3.5f;
		}
		if (coreEngineInterfaceRef.WicketKeeper.GetComponent<WicketKeeperScript>().atKeepersEnd)
		{
			mainCamera.transform.rotation = Quaternion.Euler(9f, 270f, 0f);
			camPos.x = 20.07f;
			camPos.y = 3.93f;
			camPos.z = -12f;
		}
		else
		{
			mainCamera.transform.rotation = Quaternion.Euler(9f, 90f, 0f);
			camPos.x = -20.07f;
			camPos.y = 3.93f;
			camPos.z = -12f;
		}
		mainCamera.transform.position = camPos;
	}

	/// <summary>
	/// Does not re-arm doOnceChangeCamera, unlike resetCameraWait.
	/// </summary>
	public void resetCameraSystem()
	{
		if (coreFieldingScriptRef == null)
		{
			coreFieldingScriptRef = coreEngineInterfaceRef.coreFieldingScriptRef;
		}
		dooncereplay = false;
		swipeArea = -1;
		runCam.gameObject.SetActive(false);
		followCamStatus = false;
		// Height 6.6, with z taken from the run-up start pose that CameraVals set.
		camPos = new Vector3(0f, 6.6f, bowlerCamPos.z);
		followBowlerCam = true;
		fieldingTimer = 0f;
		dooncegeneralfield = false;
	}

	/// <summary>
	/// Only camPos is stored here. The camera moves when a later method applies camPos; the field
	/// of view and rotation change at once.
	/// </summary>
	public void resetCameraWait()
	{
		doOnceChangeCamera = true;
		dooncereplay = false;
		runCam.gameObject.SetActive(false);
		followCamStatus = false;
		camPos = new Vector3(0f, 8f, bowlerCamPos.z);
		mainCamera.fieldOfView = 8f;
		mainCamera.transform.rotation = Quaternion.Euler(new Vector3(9.15f, 180f, 0f));
	}

	public void setfollowBowlerCam(bool _status)
	{
		followBowlerCam = _status;
	}

	/// <summary>
	/// Snapshot of fielding data. Of these values, the camera methods shown read currFielderPos,
	/// fielderCatchAnimId and isSixOn.
	/// </summary>
	public void setFielderPos(Vector3 _pos, bool _ballCanBeCaught, bool _ballFielded, float _fielderDistWithBall, bool _isSixOn, bool _isFourOn, int _currentCatchAnimId)
	{
		isSixOn = _isSixOn;
		isFourOn = _isFourOn;
		currFielderPos = _pos;
		ballCanBeCaught = _ballCanBeCaught;
		ballFielded = _ballFielded;
		fielderDistWithBall = _fielderDistWithBall;
		fielderCatchAnimId = _currentCatchAnimId;
	}

	public void setBatsmanPos(Vector3 _position)
	{
		strikerPos = _position;
	}

	public void setSwipeAngle(float _angle, int _swipearea)
	{
		swipeAngle = _angle;
		swipeArea = _swipearea;
	}

	/// <summary>
	/// When CameraVals runs, it overwrites bowlerCamPos and bowlerCamSpeed, so only holdCam keeps
	/// the value passed in.
	/// </summary>
	public void setCamVals(float speed, Vector3 pos, bool holdCamVal)
	{
		bowlerCamPos = pos;
		bowlerCamSpeed = speed;
		holdCam = holdCamVal;
		if (!setOldBowling)
		{
			CameraVals();
		}
	}

	public void setCamVals(bool holdCamVal)
	{
		holdCam = holdCamVal;
	}

	public void setFirstBouncePos(float _dist )
	{
		distanceFromBounce = _dist;
	}

	/// <summary>
	/// Restarts the run-up lerp at stage one and reactivates the main camera, which Update turns
	/// off for user control.
	/// </summary>
	public void ResetWaitForStartBowling()
	{
		start1 = true;
		start2 = false;
		lerpTimer = 0f;
		lerpTimer1 = 0f;
		lerpFov = 10f;
		LerpPos = Vector3.zero;
		LerpRot = Vector3.zero;
		doOnceChangeCamera = true;
		ballfirstBouncePos = Vector3.zero;
		CMainCamera.Cam.gameObject.SetActive(true);
	}

	/// <summary>
	/// Every type shares the stage-two end pose, field of view 10, and speeds 0.3 and 0.66. Pace
	/// types start at z 72 and move to 65.8 at height 14.5. Spin types start at z 65.5 and rise to
	/// height 15.5 at z 59.43, with pitch going from 13 to 14.5. Start field of view is 14, 12 or
	/// 11 depending on the type. Types not listed keep the previous values.
	/// </summary>
	public void CameraVals()
	{
		switch (coreEngineInterfaceRef.CEI_getBowlerTypeId())
		{
		case CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_1:
			bowlerCamPos = new Vector3(0f, 14.5f, 72f);
			bowlerCamPos1 = new Vector3(0f, 14.5f, 65.8f);
			bowlerCamPos2 = new Vector3(0f, 7.75f, 22.45f);
			bowlerCamRot = new Vector3(13f, 180f, 0f);
			bowlerCamRot1 = new Vector3(12f, 180f, 0f);
			bowlerCamRot2 = new Vector3(11.72f, 180f, 0f);
			bowlerFov = 14f;
			bowlerFov1 = 10f;
			bowlerFov2 = 10f;
			bowlerCamSpeed = 0.3f;
			bowlerCamSpeed1 = 0.66f;
			break;
		case CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_2:
			bowlerCamPos = new Vector3(0f, 14.5f, 72f);
			bowlerCamPos1 = new Vector3(0f, 14.5f, 65.8f);
			bowlerCamPos2 = new Vector3(0f, 7.75f, 22.45f);
			bowlerCamRot = new Vector3(13f, 180f, 0f);
			bowlerCamRot1 = new Vector3(12f, 180f, 0f);
			bowlerCamRot2 = new Vector3(11.72f, 180f, 0f);
			bowlerFov = 14f;
			bowlerFov1 = 10f;
			bowlerFov2 = 10f;
			bowlerCamSpeed = 0.3f;
			bowlerCamSpeed1 = 0.66f;
			break;
		case CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_3:
			bowlerCamPos = new Vector3(0f, 14.5f, 72f);
			bowlerCamPos1 = new Vector3(0f, 14.5f, 65.8f);
			bowlerCamPos2 = new Vector3(0f, 7.75f, 22.45f);
			bowlerCamRot = new Vector3(13f, 180f, 0f);
			bowlerCamRot1 = new Vector3(12f, 180f, 0f);
			bowlerCamRot2 = new Vector3(11.72f, 180f, 0f);
			bowlerFov = 12f;
			bowlerFov1 = 10f;
			bowlerFov2 = 10f;
			bowlerCamSpeed = 0.3f;
			bowlerCamSpeed1 = 0.66f;
			break;
		case CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_1:
			bowlerCamPos = new Vector3(0f, 14f, 65.5f);
			bowlerCamPos1 = new Vector3(0f, 15.5f, 59.43f);
			bowlerCamPos2 = new Vector3(0f, 7.75f, 22.45f);
			bowlerCamRot = new Vector3(13f, 180f, 0f);
			bowlerCamRot1 = new Vector3(14.5f, 180f, 0f);
			bowlerCamRot2 = new Vector3(11.72f, 180f, 0f);
			bowlerFov = 11f;
			bowlerFov1 = 10f;
			bowlerFov2 = 10f;
			bowlerCamSpeed = 0.3f;
			bowlerCamSpeed1 = 0.66f;
			break;
		case CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_2:
			bowlerCamPos = new Vector3(0f, 14f, 65.5f);
			bowlerCamPos1 = new Vector3(0f, 15.5f, 59.43f);
			bowlerCamPos2 = new Vector3(0f, 7.75f, 22.45f);
			bowlerCamRot = new Vector3(13f, 180f, 0f);
			bowlerCamRot1 = new Vector3(14.5f, 180f, 0f);
			bowlerCamRot2 = new Vector3(11.72f, 180f, 0f);
			bowlerFov = 11f;
			bowlerFov1 = 10f;
			bowlerFov2 = 10f;
			bowlerCamSpeed = 0.3f;
			bowlerCamSpeed1 = 0.66f;
			break;
		case CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_1:
			bowlerCamPos = new Vector3(0f, 14f, 65.5f);
			bowlerCamPos1 = new Vector3(0f, 15.5f, 59.43f);
			bowlerCamPos2 = new Vector3(0f, 7.75f, 22.45f);
			bowlerCamRot = new Vector3(13f, 180f, 0f);
			bowlerCamRot1 = new Vector3(14.5f, 180f, 0f);
			bowlerCamRot2 = new Vector3(11.72f, 180f, 0f);
			bowlerFov = 11f;
			bowlerFov1 = 10f;
			bowlerFov2 = 10f;
			bowlerCamSpeed = 0.3f;
			bowlerCamSpeed1 = 0.66f;
			break;
		case CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_2:
			bowlerCamPos = new Vector3(0f, 14f, 65.5f);
			bowlerCamPos1 = new Vector3(0f, 15.5f, 59.43f);
			bowlerCamPos2 = new Vector3(0f, 7.75f, 22.45f);
			bowlerCamRot = new Vector3(13f, 180f, 0f);
			bowlerCamRot1 = new Vector3(14.5f, 180f, 0f);
			bowlerCamRot2 = new Vector3(11.72f, 180f, 0f);
			bowlerFov = 11f;
			bowlerFov1 = 10f;
			bowlerFov2 = 10f;
			bowlerCamSpeed = 0.3f;
			bowlerCamSpeed1 = 0.66f;
			break;
		case CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.MEDIUM_PACER_1:
			bowlerCamPos = new Vector3(0f, 14.5f, 72f);
			bowlerCamPos1 = new Vector3(0f, 14.5f, 65.8f);
			bowlerCamPos2 = new Vector3(0f, 7.75f, 22.45f);
			bowlerCamRot = new Vector3(13f, 180f, 0f);
			bowlerCamRot1 = new Vector3(12f, 180f, 0f);
			bowlerCamRot2 = new Vector3(11.72f, 180f, 0f);
			bowlerFov = 12f;
			bowlerFov1 = 10f;
			bowlerFov2 = 10f;
			bowlerCamSpeed = 0.3f;
			bowlerCamSpeed1 = 0.66f;
			break;
		case CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.MEDIUM_PACER_LEFTY_1:
			bowlerCamPos = new Vector3(0f, 14.5f, 72f);
			bowlerCamPos1 = new Vector3(0f, 14.5f, 65.8f);
			bowlerCamPos2 = new Vector3(0f, 7.75f, 22.45f);
			bowlerCamRot = new Vector3(13f, 180f, 0f);
			bowlerCamRot1 = new Vector3(12f, 180f, 0f);
			bowlerCamRot2 = new Vector3(11.72f, 180f, 0f);
			bowlerFov = 12f;
			bowlerFov1 = 10f;
			bowlerFov2 = 10f;
			bowlerCamSpeed = 0.3f;
			bowlerCamSpeed1 = 0.66f;
			break;
		case CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_LEFTY:
			bowlerCamPos = new Vector3(0f, 14.5f, 72f);
			bowlerCamPos1 = new Vector3(0f, 14.5f, 65.8f);
			bowlerCamPos2 = new Vector3(0f, 7.75f, 22.45f);
			bowlerCamRot = new Vector3(13f, 180f, 0f);
			bowlerCamRot1 = new Vector3(12f, 180f, 0f);
			bowlerCamRot2 = new Vector3(11.72f, 180f, 0f);
			bowlerFov = 14f;
			bowlerFov1 = 10f;
			bowlerFov2 = 10f;
			bowlerCamSpeed = 0.3f;
			bowlerCamSpeed1 = 0.66f;
			break;
		case CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_LEFTY_1:
			bowlerCamPos = new Vector3(0f, 14f, 65.5f);
			bowlerCamPos1 = new Vector3(0f, 15.5f, 59.43f);
			bowlerCamPos2 = new Vector3(0f, 7.75f, 22.45f);
			bowlerCamRot = new Vector3(13f, 180f, 0f);
			bowlerCamRot1 = new Vector3(14.5f, 180f, 0f);
			bowlerCamRot2 = new Vector3(11.72f, 180f, 0f);
			bowlerFov = 11f;
			bowlerFov1 = 10f;
			bowlerFov2 = 10f;
			bowlerCamSpeed = 0.3f;
			bowlerCamSpeed1 = 0.66f;
			break;
		case CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_1:
			bowlerCamPos = new Vector3(0f, 14f, 65.5f);
			bowlerCamPos1 = new Vector3(0f, 15.5f, 59.43f);
			bowlerCamPos2 = new Vector3(0f, 7.75f, 22.45f);
			bowlerCamRot = new Vector3(13f, 180f, 0f);
			bowlerCamRot1 = new Vector3(14.5f, 180f, 0f);
			bowlerCamRot2 = new Vector3(11.72f, 180f, 0f);
			bowlerFov = 11f;
			bowlerFov1 = 10f;
			bowlerFov2 = 10f;
			bowlerCamSpeed = 0.3f;
			bowlerCamSpeed1 = 0.66f;
			break;
		case CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_2:
			bowlerCamPos = new Vector3(0f, 14f, 65.5f);
			bowlerCamPos1 = new Vector3(0f, 15.5f, 59.43f);
			bowlerCamPos2 = new Vector3(0f, 7.75f, 22.45f);
			bowlerCamRot = new Vector3(13f, 180f, 0f);
			bowlerCamRot1 = new Vector3(14.5f, 180f, 0f);
			bowlerCamRot2 = new Vector3(11.72f, 180f, 0f);
			bowlerFov = 11f;
			bowlerFov1 = 10f;
			bowlerFov2 = 10f;
			bowlerCamSpeed = 0.3f;
			bowlerCamSpeed1 = 0.66f;
			break;
		}
	}
}
