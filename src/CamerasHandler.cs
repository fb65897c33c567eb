using UnityEngine;
using UnityEngine.UI;

public class CamerasHandler : MonoBehaviour {

	#region
	[SerializeField]private int oldMask;
	
	public Transform        cameraMountObjectTelreliaHead;
    public Transform cameraMountObjectInside;
	public Transform        cameraMountObjectOutSideRight;
	public Transform        cameraMountObjectOutSideLefty;
    private static CamerasHandler mCameraHandlerInstance = null;

	public Text             debugText   = null;
    public Text debugText1 = null;
	
	[SerializeField]public Camera  vrMainCamera      = null;
    [SerializeField] private Camera cMainCamera = null;
    [SerializeField] private Camera uiCamera = null;
	[SerializeField]private Camera renderCamera = null;

    [SerializeField]
    private ss.UIPreMatchInfo mUIpreMatchInfo = null;
    public ss.UIPreMatchInfo pUIpreMatchInfo { get { return mUIpreMatchInfo; } set { mUIpreMatchInfo = value; } }

    [SerializeField]
    private ss.UIOfflineModeBatsmanSelection mUIOfflineModeBatsmanSelection = null;
    public ss.UIOfflineModeBatsmanSelection pUIOfflineModeBatsmanSelection { get { return mUIOfflineModeBatsmanSelection; } set { mUIOfflineModeBatsmanSelection = value; } }

    public GameObject telreliaHeadMesh;
	public bool doOnce;
	#endregion


	/// <summary>
	/// The first instance becomes the static instance and survives scene loads; later copies are
	/// kept alive, not destroyed.
	/// </summary>
	void Awake()
	{
		if (null == mCameraHandlerInstance)
		{
			mCameraHandlerInstance = this;
			DontDestroyOnLoad(mCameraHandlerInstance.gameObject);
		}
	}
	// Use this for initialization
	void Start()
	{

	}

    /// <summary>
    /// Subscribes to the play, continue and camera-switch events every time this is enabled, and
    /// re-reads both main cameras.
    /// </summary>
    void OnEnable()
    {
        Debug.Log("OnEnable called");
        ss.UIPreMatchInfo.onPlayEvent += OnPlay;
        ss.UIQuickPlayModeBatsmanSelection.onPlayEventSM += OnContine;
        UILegendaryModeHUD.onCameraChangeEvent += OnSwitchCamera;
        UIQuickPlayModeHud.onCameraChangeEvent += OnSwitchCamera;

		cMainCamera = CMainCamera.Cam;
		vrMainCamera = Camera.main;

        GamePlayEventBroadcasting.RegisterGamePlayEventCallback(GamePlayEventReceiver);
    }

    /// <summary>
    /// Moves the camera rig to the right-hand outside mount and places the screen manager at the
    /// quick-play UI at 1/20 scale.
    /// </summary>
    private void OnContine()
    {
        vrMainCamera.transform.parent.SetParent(cameraMountObjectOutSideRight);
        vrMainCamera.transform.parent.localPosition = Vector3.zero;
        VRManager.pVRManagerInstance.pUIScreenManager.transform.position = VRManager.pVRManagerInstance.pUIGameSM.transform.position;
        VRManager.pVRManagerInstance.pUIScreenManager.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);

    }

    
	#region Events

	void GamePlayEventReceiver(GamePlayEventBroadcasting.Event aEventType)
	{
		switch(aEventType)
		{
		case GamePlayEventBroadcasting.Event.NONE:
			break;
		case GamePlayEventBroadcasting.Event.RUN_SIX:
			break;
		case GamePlayEventBroadcasting.Event.RUN_FOUR:
			break;
		case GamePlayEventBroadcasting.Event.RUN_FOUR_OVERINFIELD:
			break;
		case GamePlayEventBroadcasting.Event.CATCH_OUT:
			break;
		case GamePlayEventBroadcasting.Event.BOWLED_OUT:
			break;
		case GamePlayEventBroadcasting.Event.RUN_OUT:
			break;
		case GamePlayEventBroadcasting.Event.EDGED_OUT:
			break;
		case GamePlayEventBroadcasting.Event.BATSMAN_MISS:
			break;
		case GamePlayEventBroadcasting.Event.BALL_HIGH_IN_AIR:
			break;
		case GamePlayEventBroadcasting.Event.BAT_HIT_BALL:
			break;
		case GamePlayEventBroadcasting.Event.BALL_WENT_IN_FIELDING:
			break;
		case GamePlayEventBroadcasting.Event.BALL_BACK_FROM_FIELDING:
			break;
		case GamePlayEventBroadcasting.Event.BALL_HIT_STUMPS:
			break;
		case GamePlayEventBroadcasting.Event.RUN_FIFTY_PARTNER:
			break;
		case GamePlayEventBroadcasting.Event.RUN_CENTURY_PARTNER:
			break;
		case GamePlayEventBroadcasting.Event.RUN_FIFTY:
		case GamePlayEventBroadcasting.Event.RUN_CENTURY:
		case GamePlayEventBroadcasting.Event.RUN_CENTURYPLUS:
		case GamePlayEventBroadcasting.Event.BATSMAN_PRAISE:
		case GamePlayEventBroadcasting.Event.WICKETKEEPER_PRAISE:
			break;
		case GamePlayEventBroadcasting.Event.BOWLER_CHOOSING_OVER:
			break;
		case GamePlayEventBroadcasting.Event.BOWLER_CHOOSING_ROUND:
			break;
		case GamePlayEventBroadcasting.Event.BOWLER_READYTO_BOWL:
                // When the bowler is ready, the rig goes to the side mount matching the striker's
                // hand unless it is already in the head view.
                cameraMountObjectInside.GetComponent<HeadRootValue>().diffZ = 0;
			    if (telreliaHeadMesh == null)
			    {
			        telreliaHeadMesh = VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadMesh;
			    }
			    // The check is on the rig's grandparent: the camera's parent is the rig, and the
			    // rig's parent is the mount.
			    if (vrMainCamera.transform.parent.parent != cameraMountObjectInside)
			    {
			        if (
			            VRManager.pVRManagerInstance.pGameManager.pGamePlayInstance.pScoreCardData.pBattingLineup
			                ._BatsManOnStrike.AssignedCricketer._BattingHand ==
			            Cricketer.HAND.LEFT)
			        {
			            vrMainCamera.transform.parent.SetParent(cameraMountObjectOutSideLefty);
			        }
			        else
			        {
			            vrMainCamera.transform.parent.SetParent(cameraMountObjectOutSideRight);
			        }
			    }
			    else
			    {
                    // In the head view the batsman's head mesh is hidden so it does not block the
                    // eye camera, and the saved camera preference is reapplied.
                    telreliaHeadMesh.SetActive(false);
                    VRManager.pVRManagerInstance.helmet.gameObject.SetActive(true);
                    OnSwitchCamera(PlayerPrefsPlus.GetBool("KEY_CAMERA_VIEW"));
                }
			    // Moves the inside mount to the striker's head every ball, since the striker can
			    // change between balls.
			    cameraMountObjectInside.transform.position =
                    VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman()
                        .GetComponent<CricketCharacter>()
                        .pHeadRoot.transform.position;
			    VRManager.pVRManagerInstance.redBall.GetComponent<Renderer>().material.SetFloat("_Outline",0);
				if (GameMode.LEGEND == ProfileManager.Instance.GetCurrGameMode())
				{
                    VRManager.pVRManagerInstance.pUILegendaryModeHUD._MainPanel.SetActive(true);
				}
				if ((GameMode.QuickPlay == ProfileManager.Instance.GetCurrGameMode())  && VRManager.pVRManagerInstance.isMultiplayer == false)
				{
                    VRManager.pVRManagerInstance.pUISeasonModeHud.QPHUD.SetActive(true);
				}
                // Uses OR, not AND, so the side panel also shows in multiplayer outside quick
                // play.
                if ((GameMode.QuickPlay == ProfileManager.Instance.GetCurrGameMode()) || VRManager.pVRManagerInstance.isMultiplayer == true)
                {
					VRManager.pVRManagerInstance.pUISeasonModeHud.side_Panel.SetActive(true);
                }
				
			VRManager.pVRManagerInstance.pCoreEngineInterfaceScript.CEI_SetUmpireInternalState (CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_DEFAULT);
                // Resets the rig to its mount origin after any reparenting above, so earlier
                // offsets do not carry over.
                vrMainCamera.transform.parent.localPosition = Vector3.zero;
			    vrMainCamera.transform.parent.localRotation = Quaternion.Euler(Vector3.zero);
			    VRManager.pVRManagerInstance.CanInteract = true;
			    VRManager.pVRManagerInstance.gvrRecticlePointer.SetActive(true);
			    if (VRManager.pVRManagerInstance.isMultiplayer)
			    {
			        VRManager.pVRManagerInstance.pUISeasonModeHud._TapToContinueMP.SetActive(true);
			    }
			break;
		case GamePlayEventBroadcasting.Event.BOWLER_RUNNING:
			break;
		case GamePlayEventBroadcasting.Event.FIELDING_DIVE_CATCH:
			break;
		case GamePlayEventBroadcasting.Event.FIELDING_DIVE_MISS:
			break;
		case GamePlayEventBroadcasting.Event.HITBYTHE_BALL:
			break;
		case GamePlayEventBroadcasting.Event.LEFT_ALONE:
			break;
		case GamePlayEventBroadcasting.Event.PARTENERSHIP_FIFTY:
			break;
		case GamePlayEventBroadcasting.Event.PARTENERSHIP_HUNDRED:
			break;
		case GamePlayEventBroadcasting.Event.TEAM_SCORE_HUNDRED:
			break;
		case GamePlayEventBroadcasting.Event.TEAM_SCORE_TWOHUNDRED:
			break;
		case GamePlayEventBroadcasting.Event.TEAM_SCORE_ZERO:
			break;
		case GamePlayEventBroadcasting.Event.POST_TEAM_SCORE_ONE:
			break;
		case GamePlayEventBroadcasting.Event.POST_DOT_BALL:
			break;
		case GamePlayEventBroadcasting.Event.POST_RUN_SINGLE:
			break;
		case GamePlayEventBroadcasting.Event.POST_RUN_TWO:
			break;
		case GamePlayEventBroadcasting.Event.POST_FOUR:
			break;
		case GamePlayEventBroadcasting.Event.POST_SIX:
			break;
		case GamePlayEventBroadcasting.Event.POST_RUN_THREE:
			break;
		case GamePlayEventBroadcasting.Event.POST_OUT:
			break;
		case GamePlayEventBroadcasting.Event.POST_WIDE:
			break;
		case GamePlayEventBroadcasting.Event.POST_NOBALL:
			break;
		case GamePlayEventBroadcasting.Event.RUN_SINGLE:
			break;
		case GamePlayEventBroadcasting.Event.RUN_TWO:
			break;
		case GamePlayEventBroadcasting.Event.UMPIRE_LBW_OUT:
			break;
		case GamePlayEventBroadcasting.Event.UMPIRE_LBW_NOTOUT:
			break;
		case GamePlayEventBroadcasting.Event.GAME_IN_ACTION_REPLY:
			break;
		case GamePlayEventBroadcasting.Event.GAME_IN_ACTION_REPLY_OVER:
			break;

		case GamePlayEventBroadcasting.Event.APPEAL_LBW_OUT:
			break;
		case GamePlayEventBroadcasting.Event.RUN_FIRST_SINGLE:
			break;
		case GamePlayEventBroadcasting.Event.RUN_FIRST_TWO:
			break;
		case GamePlayEventBroadcasting.Event.RUN_FIRST_FOUR:
			break;
		case GamePlayEventBroadcasting.Event.RUN_FIRST_SIX:
			break;
		case GamePlayEventBroadcasting.Event.THIRD_UMPIRE_STATE:
			break;
		case GamePlayEventBroadcasting.Event.POWER_PLAY_ON:
			break;
		case GamePlayEventBroadcasting.Event.POWER_PLAY_OFF:
			break;
		case GamePlayEventBroadcasting.Event.FIELDING_PICK_UP:
			break;
		case GamePlayEventBroadcasting.Event.FIELDING_FLICK:
			break;
		case GamePlayEventBroadcasting.Event.SHOT_DEFENSE:
			break;
		case GamePlayEventBroadcasting.Event.THIRD_UMPIRE_OUT:
			break;
		case GamePlayEventBroadcasting.Event.THIRD_UMPIRE_NOT_OUT:
			break;
		case GamePlayEventBroadcasting.Event.REPLAY_BOUNDARY:

			break;
		case GamePlayEventBroadcasting.Event.REPLAY_OUT:
			break;
		case GamePlayEventBroadcasting.Event.CATCH_TRIGGERED:
			break;
		case GamePlayEventBroadcasting.Event.GOOD_FIELDING:
			break;
		case GamePlayEventBroadcasting.Event.REPLAY_SIX:
			break;
		case GamePlayEventBroadcasting.Event.UMPIRE_SIGNAL_WIDE:
			break;
		case GamePlayEventBroadcasting.Event.RUN_CANCEL:
			break;
		case GamePlayEventBroadcasting.Event.THIRD_UMPIRE_SIGNAL:
			break;
		default:
			break;
		}
	}

	#endregion

	/// <summary>
	/// false puts the camera in the helmet at the batsman's eye; true moves it to the side view.
	/// </summary>
	void OnSwitchCamera(bool swichValue)
	{
		if (swichValue == false)
		{
			vrMainCamera.transform.parent.SetParent(cameraMountObjectInside);
		    vrMainCamera.transform.parent.localPosition = Vector3.zero;
			vrMainCamera.transform.parent.localRotation = Quaternion.Euler(Vector3.zero);

            if (ProfileManager.Instance.GetCurrGameMode() == GameMode.LEGEND)
            {
                VRManager.pVRManagerInstance.helmetTelrelia.gameObject.SetActive(false);
            }
            
			VRManager.pVRManagerInstance.helmet.gameObject.SetActive(true);

            // Scaling the striker's head parent to zero hides the whole head in the helmet view;
            // the non-striker is restored to full size.
            VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.parent.localScale = Vector3.zero;
            VRManager.pVRManagerInstance.pCoreBattingScript.GetNonStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.parent.localScale = new Vector3(1, 1, 1);
			VRManager.pVRManagerInstance.isHelmet = true;
        }
        else
        {
            // OnPlay sets the side mount and scale first, then the helmet flags below override it.
            OnPlay();
            if (ProfileManager.Instance.GetCurrGameMode() == GameMode.LEGEND)
            {
                VRManager.pVRManagerInstance.helmetTelrelia.gameObject.SetActive(true);
            }
		    VRManager.pVRManagerInstance.helmet.gameObject.SetActive(false);
            VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.parent.localScale = new Vector3(1, 1, 1);
            VRManager.pVRManagerInstance.pCoreBattingScript.GetNonStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.parent.localScale = new Vector3(1, 1, 1);
		    VRManager.pVRManagerInstance.isHelmet = false;
	    }
    }
    /// <summary>
    /// Parents the rig to the left or right outside mount using the striker's batting hand and
    /// zeroes its local pose.
    /// </summary>
    void OnPlay()
	{
		if (VRManager.pVRManagerInstance.pGameManager.pGamePlayInstance.pScoreCardData.pBattingLineup._BatsManOnStrike.AssignedCricketer._BattingHand == Cricketer.HAND.LEFT)
		{
			vrMainCamera.transform.parent.SetParent(cameraMountObjectOutSideLefty);
		}
		else
		{
			vrMainCamera.transform.parent.SetParent(cameraMountObjectOutSideRight);
		}
        vrMainCamera.transform.parent.localPosition = Vector3.zero;
        vrMainCamera.transform.parent.localRotation = Quaternion.Euler(Vector3.zero);
		VRManager.pVRManagerInstance.charectorParent.gameObject.SetActive(true);
		if (VRManager.pVRManagerInstance.telreliaParentTransform)
		{
			VRManager.pVRManagerInstance.telreliaParentTransform.gameObject.SetActive(true);
		}
		if (VRManager.pVRManagerInstance.telreliaTransform)
		{
			VRManager.pVRManagerInstance.telreliaTransform.gameObject.SetActive(true);
		}

        if (ProfileManager.Instance.GetCurrGameMode() == GameMode.LEGEND)
        {
            // In legend mode the game UI is set to world position (0, 35, 70), and the screen
            // manager to the same spot at 1/20 scale.
            VRManager.pVRManagerInstance.pUIGame.transform.position = new Vector3(0, 35, 70);
            VRManager.pVRManagerInstance.pUIGame.transform.localScale = Vector3.one;
            VRManager.pVRManagerInstance.pUIGame.transform.localRotation = Quaternion.Euler(Vector3.zero);
            VRManager.pVRManagerInstance.pUIScreenManager.transform.position = VRManager.pVRManagerInstance.pUIGame.transform.position;
            VRManager.pVRManagerInstance.pUIScreenManager.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
        }
		if (telreliaHeadMesh)
		{
			telreliaHeadMesh.SetActive(true);
			cameraMountObjectTelreliaHead.GetComponent<HeadMountObject>().enabled = false;
		}
        // Repeats the earlier position reset.
        vrMainCamera.transform.parent.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Called with the name of each newly loaded scene; scene names not listed are ignored.
	/// </summary>
	public void OnSceneLoaded(string currentSceneName)
	{
        Debug.Log("<color=blue>OnSceneLoaded: </color>" + currentSceneName);
        switch (currentSceneName)
		{
			case "Bootstrapper":
				break;
			case "LoadingScene":
				if(PlayerPrefsPlus.GetBool ("KEY_PERMISSION")==true){
				// Saves the culling mask and shows only the UI layer while loading; Home restores
				// it.
				oldMask = vrMainCamera.cullingMask;
                // For example, if "UI" is layer 5, the mask is 1 << 5 = 32.
                vrMainCamera.cullingMask = 1 << LayerMask.NameToLayer("UI");
				VRManager.pVRManagerInstance.pLoadingSceneManager._Canvas.renderMode = RenderMode.WorldSpace;
				}
				break;
			case "Startup":
				// Startup also saves the mask, so Home can restore it even when the loading scene
				// changed nothing.
				oldMask = vrMainCamera.cullingMask;
                // uiCamera is found only here; later uses in ballphysics and Update depend on
                // Startup having loaded first.
                uiCamera = GameObject.Find("UICamera").GetComponent<Camera>();
                VRManager.pVRManagerInstance.pUIScreenManager.GetComponent<Canvas>().worldCamera = vrMainCamera;
				break;
			case "Home":
				
				vrMainCamera.cullingMask = oldMask;
				// Clearing doOnce lets the per-stadium setup in Update run again on the next
				// match.
				doOnce = false;
                VRManager.pVRManagerInstance.pUIScreenManager.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
				VRManager.pVRManagerInstance.pUIScreenManager.transform.position = new Vector3(0, 45, 830);
				VRManager.pVRManagerInstance.pUIScreenManager.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f); ;
                // Swaps the default raycaster for the Google VR pointer raycaster so gaze input
                // can hit this world-space canvas.
                Destroy(VRManager.pVRManagerInstance.pUIScreenManager.gameObject.GetComponent<GraphicRaycaster>());
                VRManager.pVRManagerInstance.pUIScreenManager.gameObject.AddComponent<GvrPointerGraphicRaycaster>();
                //Attach GVR  GraphicRaycater                
				break;
	
			case "ballphysics":
#region
                // Depths 12 and 15 put the VR camera above the UI camera so it draws on top.
                uiCamera.depth = 10+2;
                renderCamera = GameObject.Find("★ Director Camera Root").transform.GetChild(0).GetComponent<Camera>();
				vrMainCamera.depth = 10+5;
                vrMainCamera.clearFlags = CameraClearFlags.SolidColor;

                // The "inside" mount is taken from the object tagged HeadRoot_Out_Left.
                cameraMountObjectInside = GameObject.FindGameObjectWithTag("HeadRoot_Out_Left").transform;
                cameraMountObjectOutSideRight = GameObject.FindGameObjectWithTag("HeadRoot_Out_Right").transform;
                cameraMountObjectOutSideLefty = GameObject.FindGameObjectWithTag("Head_Root_Lefty").transform;
                vrMainCamera.transform.localRotation = Quaternion.Euler(Vector3.zero);
                if (ProfileManager.Instance.GetCurrGameMode() == GameMode.LEGEND)
                {
                    VRManager.pVRManagerInstance.pUIGame.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                }
                else if (ProfileManager.Instance.GetCurrGameMode() == GameMode.EVENT)
                {
                    FindObjectOfType<ss.UiEventGame>().GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                }
                else
                {
                    VRManager.pVRManagerInstance.pUIGameSM.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                }
				vrMainCamera.transform.localPosition = new Vector3(0, 2.2f, -12f);
			break;
#endregion
			
		}

	}

	#region Update
	// Update is called once per frame
	void Update()
	{
		// While the director camera is active, both cameras have their local rotation reset every
		// frame.
		if (renderCamera != null && renderCamera.gameObject.activeSelf)
		{
			renderCamera.transform.localRotation = Quaternion.Euler(Vector3.zero);
			vrMainCamera.transform.localRotation = Quaternion.Euler(Vector3.zero);
				
				

		}
			// Runs stadium setup only in the listed stadium scenes; Contains matches substrings,
			// so night variants also match the base names.
			if (VRManager.pVRManagerInstance.pCurrentActiveScene.Contains("EdenGardens") ||
				VRManager.pVRManagerInstance.pCurrentActiveScene.Contains("EdenGardens_Night")
			    || VRManager.pVRManagerInstance.pCurrentActiveScene.Contains("Wankhede_stadium")
			    || VRManager.pVRManagerInstance.pCurrentActiveScene.Contains("Newzealand_Stadium")
			    || VRManager.pVRManagerInstance.pCurrentActiveScene.Contains("Lords_Stadium")
			    || VRManager.pVRManagerInstance.pCurrentActiveScene.Contains("MelbourneStadium")
			    || VRManager.pVRManagerInstance.pCurrentActiveScene.Contains("Barbados_Stadium")
			    || VRManager.pVRManagerInstance.pCurrentActiveScene.Contains("Sharjah_Stadium_Night")
			    || VRManager.pVRManagerInstance.pCurrentActiveScene.Contains("Wankhede_stadium_Night")
			    || VRManager.pVRManagerInstance.pCurrentActiveScene.Contains("SouthAfrica_Stadium")
			    || VRManager.pVRManagerInstance.pCurrentActiveScene.Contains("Sharjah_Stadium")
				
				)
			{

				// Setup runs once per match; in legend mode doOnce is set through
				// CameraSettingUsingGameMode.
				if (!doOnce)
				{
					// This handler is re-added each time this branch runs, replacing any earlier copy, until doOnce is set.
					VRManager.pVRManagerInstance.ballHitBat -= cameraMountObjectInside.GetComponent<HeadRootValue>().CallBack;
					VRManager.pVRManagerInstance.ballHitBat += cameraMountObjectInside.GetComponent<HeadRootValue>().CallBack;
					if (ProfileManager.Instance.GetCurrGameMode() == GameMode.LEGEND && VRManager.pVRManagerInstance.pUIpreMatchInfo.gameObject.activeSelf)
					{
						CameraSettingUsingGameMode(ProfileManager.Instance.GetCurrGameMode());
						VRManager.pVRManagerInstance.telreliaTransform =
							GameObject.FindGameObjectWithTag("MainRoot").transform.parent;
						VRManager.pVRManagerInstance.batTransform = GameObject.FindGameObjectWithTag("Bat").transform;
					    VRManager.pVRManagerInstance.helmetTelrelia =
					        GameObject.FindGameObjectWithTag("Helmet").transform;
                        VRManager.pVRManagerInstance.helmetTelrelia.gameObject.SetActive(false);
                        VRManager.pVRManagerInstance.charectorParent.gameObject.SetActive(false);
                        VRManager.pVRManagerInstance.telreliaTransform.gameObject.SetActive(false);
                        vrMainCamera.depth = 10 + 5;
                        vrMainCamera.clearFlags = CameraClearFlags.Skybox;
                        uiCamera.depth = 1;
                        vrMainCamera.cullingMask = oldMask;
                        // Puts the rig at world (0, 3, 0.5) before any mount parenting.
                        vrMainCamera.transform.parent.position = new Vector3(0,3f,0.5f);
                        cameraMountObjectInside = GameObject.FindGameObjectWithTag("HeadRoot_Out_Left").transform;
                        cameraMountObjectOutSideRight = GameObject.FindGameObjectWithTag("HeadRoot_Out_Right").transform;
                        if (telreliaHeadMesh == null)
                        {
                            telreliaHeadMesh = GameObject.FindGameObjectWithTag("TelreliaHeadMesh");
                        }

                        VRManager.pVRManagerInstance.CanInteract = true;
                        
					}
                    else if (ProfileManager.Instance.GetCurrGameMode() == GameMode.QuickPlay && VRManager.pVRManagerInstance.pUIGameSM.transform.childCount > 0)
					{


                        doOnce = true;

                        vrMainCamera.depth = 10 + 5;
                        vrMainCamera.clearFlags = CameraClearFlags.Skybox;
                        uiCamera.depth = 1;
                        vrMainCamera.cullingMask = oldMask;
                        vrMainCamera.transform.parent.position = new Vector3(0, 3f, 0.5f);

						VRManager.pVRManagerInstance.charectorParent.gameObject.SetActive(false);

						cameraMountObjectInside = GameObject.FindGameObjectWithTag("HeadRoot_Out_Left").transform;
						cameraMountObjectOutSideRight = GameObject.FindGameObjectWithTag("HeadRoot_Out_Right").transform;
                        if (GameObject.FindGameObjectWithTag("ss_telreliaBatsman_35"))
						{
                            VRManager.pVRManagerInstance.telreliaParentTransform = GameObject.FindGameObjectWithTag("ss_telreliaBatsman_35").transform;
                            VRManager.pVRManagerInstance.telreliaParentTransform.gameObject.SetActive(false);                            
						}
                        VRManager.pVRManagerInstance.CanInteract = true;

					}
				}
				}
            
	}
	#endregion
	/// <summary>
	/// Sets doOnce only when that mode's pre-match or batsman-selection screen is showing; other
	/// modes never set it here.
	/// </summary>
	public void CameraSettingUsingGameMode(GameMode gameMode)
	{
		switch (gameMode)
		{
			case GameMode.NONE:
				break;
			case GameMode.LEGEND:
                if (mUIpreMatchInfo.gameObject.activeSelf)
			    {
                    doOnce = true;
			}
				break;
            case GameMode.QuickPlay:
                if(VRManager.pVRManagerInstance.pUISeasonModeBatsmanSelection.gameObject.activeSelf)
				{
                    doOnce = true;
				}
                break;
			case GameMode.OFFLINE:
				break;
			default:
				break;
		}
	}
    /// <summary>
    /// Removes the handlers OnEnable added.
    /// </summary>
    void OnDisable()
    {
        ss.UIPreMatchInfo.onPlayEvent -= OnPlay;
        ss.UIQuickPlayModeBatsmanSelection.onPlayEventSM -= OnContine;
        GamePlayEventBroadcasting.UnRegisterGamePlayEventCallback(GamePlayEventReceiver);
        UILegendaryModeHUD.onCameraChangeEvent -= OnSwitchCamera;
        UIQuickPlayModeHud.onCameraChangeEvent -= OnSwitchCamera;
    }

}
