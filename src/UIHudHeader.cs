/*
 * Keeps the in-match header in step with play: the run, wicket and over texts refresh from
 * ScoreCard updates. The run, cancel and dive buttons follow RunScript's button events, and the
 * bowl button follows bowler events from GamePlayEventBroadcasting. Player taps go back out
 * through the core engine interface on the parent UIHudPlaceHolder, or to the GameManager's
 * gameplay instance for bowling. Callbacks are added in OnEnable and removed in OnDisable, so the
 * header only reacts while it is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHudHeader : MonoBehaviour {

    #region PRIVATE_MEMBERS
    public Text _TxtRun;
    public Text _TxtWicket;
    public Text _TxtOver;
    public Button _RunButton;
    public Button _CancelRunButton;
    public Button _DiveRunButton;
    public Button _LoftRunButton;
    public Button _BowlButton;
    private bool mIsPowerStatus = false;
    private GameManager mGameManagerRef;
    #endregion
    #region UNITY_CALLBACKS

    // Use this for initialization
    void Start() {
        // The three run buttons start hidden and appear only when RunButtonState is raised with a
        // true flag.
        _RunButton.gameObject.SetActive(false);
        _CancelRunButton.gameObject.SetActive(false);
        _DiveRunButton.gameObject.SetActive(false);
        // Cached once here; Bowl uses it without a null check, so a GameManager must exist in the
        // scene when Start runs.
        mGameManagerRef = FindObjectOfType<GameManager>();
    }


    void OnEnable() {
        ScoreCard.RegisterScoreUpdateCallBack(ScoreUpdateReceiver);
        GamePlayEventBroadcasting.RegisterGamePlayEventCallback(GamePlayEventReceiver);
        RunScript.OnRunButtonEvent += RunButtonState;
    }


    void OnDisable() {
        ScoreCard.UnRegisterScoreUpdateCallBack(ScoreUpdateReceiver);
        GamePlayEventBroadcasting.UnRegisterGamePlayEventCallback(GamePlayEventReceiver);
        RunScript.OnRunButtonEvent -= RunButtonState;
    }
    
    #endregion
    #region PUBLIC_METHODS
    private void ScoreUpdateReceiver(ScoreCard aScoreInfo) {
        // Run and wicket are cast to int before display, so any fractional part is dropped.
        _TxtRun.text = ((int)aScoreInfo.pScore.Run).ToString();
        _TxtWicket.text = ((int)aScoreInfo.pScore.Wicket).ToString();
        // Completed overs, a dot, then the balls into the over: 14 balls reads 2.2.
        _TxtOver.text = (aScoreInfo.pScore.Ball / 6) + "." + (aScoreInfo.pScore.Ball % 6);
    }

    /// <summary>
    /// Tells the engine first, then swaps the run button for the cancel button and hides dive.
    /// </summary>
    public void Run() {
        GetComponentInParent<UIHudPlaceHolder>().pCoreEngineInterface.runButtonCallback();
        _RunButton.gameObject.SetActive(false);
        _CancelRunButton.gameObject.SetActive(true);
        _DiveRunButton.gameObject.SetActive(false);
    }

    public void CancelRun() {
        GetComponentInParent<UIHudPlaceHolder>().pCoreEngineInterface.cancelRunButtonCallback();
    }

    public void Dive() {
        GetComponentInParent<UIHudPlaceHolder>().pCoreEngineInterface.diveButtonCallback();
    }

    public void Bowl() {
        mGameManagerRef.pGamePlayInstance.StartBowling();
        
    }

    public void Loft() {
        // The power state is read from the button's own label: it is true only when the text is
        // exactly "POWER ON" (ordinal, case-sensitive).
        bool lPowerStatus = (string.CompareOrdinal(_LoftRunButton.GetComponentInChildren<Text>().text, "POWER ON") == 0) ? true : false;
        GetComponentInParent<UIHudPlaceHolder>().pCoreEngineInterface.CEI_setPowerStatus(lPowerStatus);

        // The label is then flipped to the opposite localized term, and the next tap compares that
        // text again.
        if(lPowerStatus) {
            _LoftRunButton.GetComponentInChildren<Text>().text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_POWER_OFF.ToString());                    
        }else {
            _LoftRunButton.GetComponentInChildren<Text>().text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_POWER_ON.ToString());
        }
    }

    /// <summary>
    /// Any button type other than the three listed leaves the HUD unchanged.
    /// </summary>
    public void RunButtonState(RunScript.RunButtonType aRunType, bool aFlag) {
        switch(aRunType) {
            case RunScript.RunButtonType.RUN_BUTTON:
                _RunButton.gameObject.SetActive(aFlag);
                break;
            case RunScript.RunButtonType.CANCEL_RUN_BUTTON:
                _CancelRunButton.gameObject.SetActive(aFlag);
                break;
            case RunScript.RunButtonType.DIVE_BUTTON:
                _DiveRunButton.gameObject.SetActive(aFlag);
                break;
        }
    }

    /// <summary>
    /// The bowl button is hidden while the bowler runs in and shown again once he is ready. Other
    /// events are ignored.
    /// </summary>
    public void GamePlayEventReceiver(GamePlayEventBroadcasting.Event aEvent) {
        switch(aEvent) {
            case GamePlayEventBroadcasting.Event.BOWLER_RUNNING:
                _BowlButton.gameObject.SetActive(false);
                break;

            case GamePlayEventBroadcasting.Event.BOWLER_READYTO_BOWL:
                _BowlButton.gameObject.SetActive(true);
                break;
        }
    }
    #endregion
    #region PRIVATE_METHODS
    #endregion
}
