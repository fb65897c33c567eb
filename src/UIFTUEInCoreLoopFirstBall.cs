/*
 * Drives the run-button step of a guided first ball. While enabled it sets the batting script's
 * _IsFTUE flag, shows swipe hints when the state callback asks, and listens to RunScript
 * run-button events. A RUN_BUTTON show schedules ActivateRunButton 0.1 seconds later, which pauses
 * the engine, clears _IsFTUE, shows the button and tutorial objects and latches mIsRunTutOn. A tap
 * unpauses, triggers the engine's run and hides them. OnDisable removes every subscription and
 * clears _IsFTUE.
 */
using UnityEngine;

public class UIFTUEInCoreLoopFirstBall : MonoBehaviour {
  #region Public Member Functions
  /// <summary>
  /// Start runs once, after the first OnEnable, so later re-enables don't re-hide these objects.
  /// </summary>
  void Start() {
    _RunButtonGo.SetActive (false);
    for (int lIndex = 0; lIndex < _SwpieDirectionTutGOS.Length; ++lIndex) {
      _SwpieDirectionTutGOS [lIndex].SetActive (false);
    }

    for (int lIndex = 0; lIndex < _RunButtonTutGOS.Length; ++lIndex) {
      _RunButtonTutGOS [lIndex].SetActive (false);
    }
  }

  /// <summary>
  /// The latch resets on each enable. The game manager comes from a parent UiIngameFTUE on the
  /// first enable only and is reused after that.
  /// </summary>
  void OnEnable() {
    mIsRunTutOn = false;
    if (null == mGameManagerRef) {
      mGameManagerRef = GetComponentInParent<UiIngameFTUE> ().pGameManagerRef;
    }
    mGameManagerRef.pCoreEngineRef.CoreBattingObj.GetComponent<CoreBattingScript> ()._IsFTUE = true;
    _RunButtonGo.GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (RunButtonClick);
    RunScript.OnRunButtonEvent += RunButtonState;
    StateFtueInCoreloopFirstBall.RegisterSwipeDetectiontutCallBack (OnSwipeDetectionTut);
  }

  void OnDisable() {
    // Stops a pending activation from pausing the engine after this step is gone.
    CancelInvoke ("ActivateRunButton");
    mGameManagerRef.pCoreEngineRef.CoreBattingObj.GetComponent<CoreBattingScript> ()._IsFTUE = false;
    _RunButtonGo.GetComponent<UnityEngine.UI.Button> ().onClick.RemoveListener (RunButtonClick); 
    RunScript.OnRunButtonEvent -= RunButtonState;
    StateFtueInCoreloopFirstBall.UnRegisterSwipeDetectiontutCallBack (OnSwipeDetectionTut);
  }

  // Update is called once per frame
  void Update() {
  }

  void OnSwipeDetectionTut(bool aStatus) {
    if (aStatus) {
      for (int lIndex = 0; lIndex < _SwpieDirectionTutGOS.Length; ++lIndex) {
        _SwpieDirectionTutGOS [lIndex].SetActive (true);
      }
    } else {
      for (int lIndex = 0; lIndex < _SwpieDirectionTutGOS.Length; ++lIndex) {
        _SwpieDirectionTutGOS [lIndex].SetActive (false);
      }
    }
  }

  public void RunButtonClick() {
    mGameManagerRef.pCoreEngineRef.CEI_setPauseStatus (false);
    mGameManagerRef.pCoreEngineRef.runButtonCallback ();
    _RunButtonGo.SetActive (false);
    for (int lIndex = 0; lIndex < _RunButtonTutGOS.Length; ++lIndex) {
      _RunButtonTutGOS [lIndex].SetActive (false);
    }
  }

  public void RunButtonState(RunScript.RunButtonType aRunType, bool aFlag) {
    // After activation, show and hide events no longer touch the button; only RunButtonClick hides
    // it.
    if (mIsRunTutOn == true) {
      return;
    }
    switch (aRunType) {
    case RunScript.RunButtonType.RUN_BUTTON:
      if (aFlag) {
        // Activation is delayed by 0.1 seconds; a hide arriving inside that window cancels
        // the pending Invoke.
        Invoke ("ActivateRunButton", 0.1f);
      } else {
        CancelInvoke ("ActivateRunButton");
        _RunButtonGo.SetActive (aFlag);
      }
      break;

    case RunScript.RunButtonType.CANCEL_RUN_BUTTON:
      // Cancel-run and dive events change nothing here.
      break;

    case RunScript.RunButtonType.DIVE_BUTTON:
      break;
    }
  }

  public void ActivateRunButton() {
    // The latch is set first, so RunScript events during the pause can't cancel or re-show the
    // button.
    mIsRunTutOn = true;
    mGameManagerRef.pCoreEngineRef.CoreBattingObj.GetComponent<CoreBattingScript> ()._IsFTUE = false;
    _RunButtonGo.SetActive (true);
    mGameManagerRef.pCoreEngineRef.CEI_setPauseStatus (true);
    for (int lIndex = 0; lIndex < _RunButtonTutGOS.Length; ++lIndex) {
      _RunButtonTutGOS [lIndex].SetActive (true);
    }
  }
  #endregion

  #region Private Member Fields
  [SerializeField]private GameObject _RunButtonGo;

  [SerializeField]private GameObject[]
    _SwpieDirectionTutGOS;
	
  [SerializeField]private GameObject[]
    _RunButtonTutGOS;

  private GameManager mGameManagerRef;
  private bool mIsRunTutOn = false;

  #endregion
}
