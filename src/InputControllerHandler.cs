/*
 * Turns stick, key and GVR controller touchpad input into batting actions each frame. The first
 * instance becomes the static pInputHandlerInstance and survives scene loads. Update returns
 * unless VRManager reports a controller. Otherwise it pages the legendary timeline, reads one shot
 * per delivery while the engine is in BALLRELEASE, and sends HUD taps, loft toggles and run or
 * cancel calls to whichever HUD is present. The RunScript run-button event arms run; after that,
 * run and cancel swap on each up or down input.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InputControllerHandler : MonoBehaviour
{

    //For Instance
    private static InputControllerHandler mInputHandlerInstance = null;

    //For Events
    private GamePlayEventBroadcasting.Event currentEvent;

    //For Variables or UI
    public float _angle;
    /// <summary>
    /// Shot input scaled by the VRManager multipliers; it decides whether a stick shot fires and is
    /// written to the log.
    /// </summary>
    public Vector3 mousePos;
    /// <summary>
    /// Loft setting. Each place that changes it also sets a HUD's aggressive toggle, except the key
    /// press outside LEGEND mode.
    /// </summary>
    public bool loft;
    public int currentMatchIndex = 1;
    public int currentOpponentIndex = 1;
    public bool doOnce = true;
    public bool inputTaken;
    /// <summary>
    /// While run or cancel is true, up or down input is read as a run or cancel call. Both start
    /// false, and only RunButtonState sets run from outside Update.
    /// </summary>
    public bool run;
    public bool cancel;
    /// <summary>
    /// Touchpad points where the shot swipe began and ended.
    /// </summary>
    public Vector2 startPos, endPos;
    /// <summary>
    /// Touchpad points of the run/cancel swipe, kept apart from the shot swipe.
    /// </summary>
    Vector2 startPosForRunOrCancel, endPosForRunOrCancel;

    float x, y;
    /// <summary>
    /// True while the horizontal axis is off centre, so a held stick moves the timeline only one
    /// page.
    /// </summary>
    bool timelineAxisHeld;

    public int index = 0;
    // Static singleton instance
    public static InputControllerHandler pInputHandlerInstance
    {
        get
        {
            return mInputHandlerInstance;
        }
    }

    void Awake()
    {
        // A later instance leaves the static untouched and is not destroyed.
        if (null == mInputHandlerInstance)
        {
            mInputHandlerInstance = this;
            DontDestroyOnLoad(mInputHandlerInstance.gameObject);
        }
    }

    void Start()
    {
    }

    void OnEnable()
    {
        RunScript.OnRunButtonEvent += RunButtonState;
        GamePlayEventBroadcasting.RegisterGamePlayEventCallback(GameEventReciever);
    }

    private void GameEventReciever(GamePlayEventBroadcasting.Event aEventType)
    {
        currentEvent = aEventType;
    }



    void Update()
    {

        var scene = SceneManager.GetActiveScene();
        if (!VRManager.pVRManagerInstance.isController)
            return;

        if (VRManager.pVRManagerInstance.pUiLegendaryTimeline)
        {
            if (Input.GetAxis("Horizontal") > 0 && !timelineAxisHeld)
            {
                Debug.Log("KeyCode down: Right");
                // The page index changes once each time the stick is pushed sideways from centre, and
                // stays within the pages.
                VRManager.pVRManagerInstance.pUiLegendaryTimeline._CurrentItemActiveIndex = Mathf.Min(VRManager.pVRManagerInstance.pUiLegendaryTimeline._CurrentItemActiveIndex + 1, VRManager.pVRManagerInstance.pUiLegendaryTimeline._ScrollSnap.TotalPageCount - 1);
                VRManager.pVRManagerInstance.pUiLegendaryTimeline._ScrollSnap.ScrollToPage(VRManager.pVRManagerInstance.pUiLegendaryTimeline._CurrentItemActiveIndex);
            }
            else if (Input.GetAxis("Horizontal") < 0 && !timelineAxisHeld)
            {
               
                Debug.Log("KeyCode down: Left");
                // Example: at index 0, pushing left keeps 0; with five pages at index 4, pushing
                // right keeps 4.
                VRManager.pVRManagerInstance.pUiLegendaryTimeline._CurrentItemActiveIndex = Mathf.Max(VRManager.pVRManagerInstance.pUiLegendaryTimeline._CurrentItemActiveIndex - 1, 0);
                VRManager.pVRManagerInstance.pUiLegendaryTimeline._ScrollSnap.ScrollToPage(VRManager.pVRManagerInstance.pUiLegendaryTimeline._CurrentItemActiveIndex);
            }
            timelineAxisHeld = Input.GetAxis("Horizontal") != 0;

            // Vertical stick input on the timeline is only logged.
            if (Input.GetAxis("Vertical") > 0)
            {
                Debug.Log("KeyCode down: UP");
            }
            else if (Input.GetAxis("Vertical") < 0)
            {
                Debug.Log("KeyCode down: Down");
            }
        }

        if (VRManager.pVRManagerInstance.pCoreEngineInterfaceScript)
        {


            // A shot is read only once per delivery: inputTaken is set when a shot is played and
            // cleared once the state returns to BOWLERRUN.
            if (!inputTaken && VRManager.pVRManagerInstance.pCoreEngineInterfaceScript.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE)
            {
                // With the pointer object hidden, the stick and keys are read; with it shown, the
                // touchpad swipe is read.
                if (!VRManager.pVRManagerInstance.gvrControllerPointer.activeSelf)
                {
                    // Exactly one typed character this frame, or joystick button 1, turns loft on;
                    // loft is never turned off here. In LEGEND mode the HUD toggle and OnLoft
                    // follow.
                    if ((Input.inputString != string.Empty && Input.inputString.Length == 1) || Input.GetKeyDown(KeyCode.JoystickButton1))
                    {
                        Debug.LogError("POWER");
                        loft = true;
                        if (ProfileManager.Instance.GetCurrGameMode() == GameMode.LEGEND)
                        {
                            VRManager.pVRManagerInstance.pUILegendaryModeHUD._ButtonAgressive.GetComponent<UnityEngine.UI.Toggle>().isOn = loft;
                            VRManager.pVRManagerInstance.pUILegendaryModeHUD.OnLoft(loft);
                        }
                    }

                    mousePos = new Vector3(Input.GetAxis("Horizontal") * VRManager.pVRManagerInstance.multiplierValue * VRManager.pVRManagerInstance.multiplierForCB, 0, Input.GetAxis("Vertical") * VRManager.pVRManagerInstance.multiplierValue * VRManager.pVRManagerInstance.multiplierForCB);
                    // Atan2 takes horizontal first, so the angle is measured clockwise from
                    // stick-up: up gives 0, right 90, left -90 and down 180.
                    _angle = Mathf.Atan2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")) * Mathf.Rad2Deg;
                    // mousePos is zero only when both axes rest at centre or a multiplier is zero.
                    // The shot therefore fires on the first frame the stick leaves centre, with
                    // that frame's angle.
                    if (mousePos != Vector3.zero)
                    {
                        VRManager.pVRManagerInstance.pCoreBattingScript.PlayShot(_angle);
                        VRManager.pVRManagerInstance.logString += "Angle:::: " + _angle;
                        VRManager.pVRManagerInstance.logString += "\n Mouse Pos: " + mousePos + "\n";
                        inputTaken = true;
                    }
                }
                else
                {
                    // If TouchUp comes without a TouchDown in this window, the start point left by
                    // an earlier swipe is used.
                    if (GvrControllerInput.TouchDown)
                    {
                        startPos = GvrControllerInput.TouchPos;
                    }

                    if (GvrControllerInput.TouchUp)
                    {
                        endPos = GvrControllerInput.TouchPos;


                        // AngleTo returns a value in (0, 360]: a swipe toward +x gives 90, toward
                        // +y 180, toward -x 270 and toward -y 360.
                        _angle = startPos.AngleTo(endPos);


                        Debug.LogError("::::: Angle  :::: " + (_angle));
                        VRManager.pVRManagerInstance.logString += "Angle:::: " + _angle;


                        Vector2 _vec2 = endPos - startPos;


                        // Swipe length is scaled by multiplierValue. A length from 20 to 60 calls
                        // setSwipeDis(false), above 60 calls setSwipeDis(true), and below 20
                        // leaves the bowling script's setting unchanged; the shot is played in
                        // every case.
                        float _dist = _vec2.magnitude * VRManager.pVRManagerInstance.multiplierValue;
                        Debug.LogError(" _dist  " + _dist);
                        if (_dist >= 20 && _dist <= 60)
                        {
                            VRManager.pVRManagerInstance.pCoreEngineInterfaceScript.CoreBowlingObj.GetComponent<CoreBowlingScript>().setSwipeDis(false);
                        }
                        else if (_dist > 60)
                        {
                            VRManager.pVRManagerInstance.pCoreEngineInterfaceScript.CoreBowlingObj.GetComponent<CoreBowlingScript>().setSwipeDis(true);
                        }

                        // y is negated so the swipe's vertical component points the other way in
                        // mousePos, which here is only logged.
                        mousePos = new Vector3(_vec2.x * VRManager.pVRManagerInstance.multiplierValue, 0, -_vec2.y * VRManager.pVRManagerInstance.multiplierValue);

                        VRManager.pVRManagerInstance.logString += "\n Mouse Pos: " + mousePos + "\n";
                        VRManager.pVRManagerInstance.pCoreBattingScript.PlayShot(_angle);
                        inputTaken = true;
                    }

                }
            }

            if (VRManager.pVRManagerInstance.pCoreEngineInterfaceScript.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLERRUN)
                inputTaken = false;

        }

        if (VRManager.pVRManagerInstance.pUILegendaryModeHUD)
        {
            // The same single key press or joystick button 1 that sets loft above can also tap the
            // HUD in the same frame.
            if (VRManager.pVRManagerInstance.CanInteract)
                if (VRManager.pVRManagerInstance.pUILegendaryModeHUD.gameObject.activeSelf)
                    if ((GvrControllerInput.ClickButtonUp) || (Input.inputString != string.Empty && Input.inputString.Length == 1) || Input.GetKeyDown(KeyCode.JoystickButton1))
                    {
                        VRManager.pVRManagerInstance.pUILegendaryModeHUD.OnFingerTapClicker();
                    }
            // For the legendary HUD, run or cancel is read only after a shot is taken this
            // delivery; the season HUD block below has no such check.
            if (inputTaken)
            {
                if (run || cancel)
                {
                    if (!VRManager.pVRManagerInstance.gvrControllerPointer.activeSelf)
                    {
                        // Up calls a run and down cancels it. The swap leaves the other flag true,
                        // so the block stays open, and holding the stick repeats the call on every
                        // frame.
                        if (Input.GetAxis("Vertical") > 0)
                        {
                            Debug.Log("KeyCode down: UP");
                            Debug.LogError("Run");
                            run = false; cancel = true;
                            // Sets the inside camera mount's z offset to 0.1 for the run.
                            VRManager.pVRManagerInstance.pCameraHandlerInstance.cameraMountObjectInside.GetComponent<HeadRootValue>().diffZ = 0.1f;
                            VRManager.pVRManagerInstance.pUIGame._RefGameManager.pCoreEngineRef.runButtonCallback();
                        }
                        else if (Input.GetAxis("Vertical") < 0)
                        {
                            Debug.Log("KeyCode down: Down");
                            Debug.LogError("can");
                            cancel = false; run = true;
                            VRManager.pVRManagerInstance.pUIGame._RefGameManager.pCoreEngineRef.cancelRunButtonCallback();
                        }
                    }
                    else
                    {

                        if (GvrControllerInput.IsTouching)
                        {
                            if (GvrControllerInput.TouchDown)
                            {
                                startPosForRunOrCancel = GvrControllerInput.TouchPos;
                            }
                        }

                        if (GvrControllerInput.TouchUp)
                        {
                            endPosForRunOrCancel = GvrControllerInput.TouchPos;
                            // The swipe must travel more than 0.4 in touchpad y. From y 0.8 to 0.3
                            // gives 0.5 and calls a run; from 0.3 to 0.8 gives -0.5 and cancels;
                            // smaller swipes do nothing.
                            if (startPosForRunOrCancel.y - endPosForRunOrCancel.y > 0.4f)
                            {
                                Debug.LogError("Run");
                                run = false; cancel = true;
                                // The touchpad path acts through the HUD: OnRun only in LEGEND
                                // mode, and OnCancel in LEGEND or, through the season HUD, in
                                // QuickPlay.
                                if (ProfileManager.Instance.GetCurrGameMode() == GameMode.LEGEND)
                                    VRManager.pVRManagerInstance.pUILegendaryModeHUD.OnRun();

                            }
                            else if (startPosForRunOrCancel.y - endPosForRunOrCancel.y < -0.4f)
                            {
                                Debug.LogError("can");
                                cancel = false; run = true;
                                if (ProfileManager.Instance.GetCurrGameMode() == GameMode.LEGEND)
                                    VRManager.pVRManagerInstance.pUILegendaryModeHUD.OnCancel();
                                else if (ProfileManager.Instance.GetCurrGameMode() == GameMode.QuickPlay)
                                    VRManager.pVRManagerInstance.pUISeasonModeHud.OnCancel();
                            }
                        }
                    }
                    // Here the app button toggles loft only while run or cancel is open after a
                    // shot; the season HUD block reads it at any time.
                    if (GvrControllerInput.AppButtonUp)
                    {
                        loft = !loft;
                        VRManager.pVRManagerInstance.pUILegendaryModeHUD._ButtonAgressive.GetComponent<UnityEngine.UI.Toggle>().isOn = loft;
                        VRManager.pVRManagerInstance.pUILegendaryModeHUD.OnLoft(loft);
                    }
                }
            }
        }
        if (VRManager.pVRManagerInstance.pUISeasonModeHud)
        {
            if (VRManager.pVRManagerInstance.CanInteract)
                if (VRManager.pVRManagerInstance.pUISeasonModeHud.gameObject.activeSelf)
                    if ((GvrControllerInput.ClickButtonUp) || (Input.inputString != string.Empty && Input.inputString.Length == 1) || Input.GetKeyDown(KeyCode.JoystickButton1))
                    {
                        Debug.LogError("Clicked");
                        VRManager.pVRManagerInstance.pUISeasonModeHud.OnFingerTapClicker();
                    }
            // Run and cancel here use pUIGameSM's core engine reference and do not check
            // inputTaken.
            if (run || cancel)
            {
                if (!VRManager.pVRManagerInstance.gvrControllerPointer.activeSelf)
                {
                    if (Input.GetAxis("Vertical") > 0)
                    {
                        Debug.Log("KeyCode down: UP");
                        Debug.LogError("Run");
                        run = false; cancel = true;
                        VRManager.pVRManagerInstance.pCameraHandlerInstance.cameraMountObjectInside.GetComponent<HeadRootValue>().diffZ = 0.1f;
                        VRManager.pVRManagerInstance.pUIGameSM._RefGameManager.pCoreEngineRef.runButtonCallback();
                    }
                    else if (Input.GetAxis("Vertical") < 0)
                    {
                        Debug.Log("KeyCode down: Down");
                        Debug.LogError("can");
                        cancel = false; run = true;
                        VRManager.pVRManagerInstance.pUIGameSM._RefGameManager.pCoreEngineRef.cancelRunButtonCallback();
                    }
                }
                else
                {

                    if (GvrControllerInput.IsTouching)
                    {
                        if (GvrControllerInput.TouchDown)
                        {
                            startPosForRunOrCancel = GvrControllerInput.TouchPos;
                        }
                    }

                    if (GvrControllerInput.TouchUp)
                    {
                        endPosForRunOrCancel = GvrControllerInput.TouchPos;
                        // Same 0.4 threshold as the legendary block, but this block calls the
                        // engine callbacks directly.
                        if (startPosForRunOrCancel.y - endPosForRunOrCancel.y > 0.4f)
                        {
                            Debug.LogError("Run");
                            run = false; cancel = true;
                            VRManager.pVRManagerInstance.pUIGameSM._RefGameManager.pCoreEngineRef.runButtonCallback();

                        }
                        else if (startPosForRunOrCancel.y - endPosForRunOrCancel.y < -0.4f)
                        {
                            Debug.LogError("can");
                            cancel = false; run = true;
                            VRManager.pVRManagerInstance.pUIGameSM._RefGameManager.pCoreEngineRef.cancelRunButtonCallback();
                        }
                    }
                }
            }
            if (GvrControllerInput.AppButtonUp)
            {
                loft = !loft;
                VRManager.pVRManagerInstance.pUISeasonModeHud._ButtonAgressive.GetComponent<UnityEngine.UI.Toggle>().isOn = loft;
                VRManager.pVRManagerInstance.pUISeasonModeHud.OnLoft(loft);
            }
        }
    }

    /// <summary>
    /// Acts only on RUN_BUTTON, arming run unless the latest gameplay event is a four or six stage;
    /// the cancel and dive buttons change nothing.
    /// </summary>
    void RunButtonState(RunScript.RunButtonType runButtonType_, bool enable_)
    {
        switch (runButtonType_)
        {
            case RunScript.RunButtonType.RUN_BUTTON:
                       if (currentEvent != GamePlayEventBroadcasting.Event.POST_FOUR &&
                    currentEvent != GamePlayEventBroadcasting.Event.RUN_FIRST_FOUR &&
                    currentEvent != GamePlayEventBroadcasting.Event.RUN_FOUR &&
                    currentEvent != GamePlayEventBroadcasting.Event.RUN_FOUR_OVERINFIELD &&
                    currentEvent != GamePlayEventBroadcasting.Event.POST_SIX &&
                    currentEvent != GamePlayEventBroadcasting.Event.RUN_SIX &&
                    currentEvent != GamePlayEventBroadcasting.Event.RUN_FIRST_SIX)
                    {
                        run = true;
                    }
                
                break;

            case RunScript.RunButtonType.CANCEL_RUN_BUTTON:
                break;

            case RunScript.RunButtonType.DIVE_BUTTON:
                break;
        }
    }
    /// <summary>
    /// Sets the legendary HUD's aggressive toggle to loft without calling OnLoft.
    /// </summary>
    private void SetPowerOn()
    {

        VRManager.pVRManagerInstance.pUILegendaryModeHUD._ButtonAgressive.GetComponent<UnityEngine.UI.Toggle>().isOn = loft;

    }

    void OnDisable()
    {
        // Removes the handler added in OnEnable, so a disabled handler ignores run-button events.
        RunScript.OnRunButtonEvent -= RunButtonState;
    }
}
