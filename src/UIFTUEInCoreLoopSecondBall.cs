/*
 * Drives the loft-button step of a guided second ball. While enabled it sets the batting script's
 * _IsFTUE flag, shows swipe hints when the state callback asks, and waits for gameplay events.
 * Each BOWLER_RUNNING event leads, two seconds later, to ActivateLoftButton, which pauses the core
 * engine and shows an interactable loft button with its tutorial objects. Tapping the button turns
 * on the engine's power status, unpauses and hides the tutorial objects, while the button stays
 * visible but inert. OnDisable removes every subscription and clears _IsFTUE.
 */
using UnityEngine;

public class UIFTUEInCoreLoopSecondBall : MonoBehaviour {
  #region Public Member Functions
  // Use this for initialization
  void Start() {
    // This runs once after the first OnEnable, so only the hint and tutorial objects are hidden
    // here; the button itself is hidden on every enable.
    for (int lIndex = 0; lIndex < _SwpieDirectionTutGOS.Length; ++lIndex) {
      _SwpieDirectionTutGOS [lIndex].SetActive (false);
    }

    for (int lIndex = 0; lIndex < _LoftButtonTutGOS.Length; ++lIndex) {
      _LoftButtonTutGOS [lIndex].SetActive (false);
    }
  }

  void OnEnable() {
    if (mGameManager == null) {
      mGameManager = GetComponentInParent<UiIngameFTUE> ().pGameManagerRef;
    }

    _LoftButton.GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (LoftButtonClick);
    _LoftButton.SetActive (false);     // must be inactive at start
    // Unlike the first-ball step, _IsFTUE stays true through activation and is cleared only in
    // OnDisable.
    mGameManager.pCoreEngineRef.CoreBattingObj.GetComponent<CoreBattingScript> ()._IsFTUE = true;

    GamePlayEventBroadcasting.RegisterGamePlayEventCallback (GamePlayEventReceiver);
    StateFtueInCoreLoopSecondBall.RegisterSwipeDetectiontutCallBack (OnSwipeDetectionTut);
  }

  void OnDisable() {
    _LoftButton.GetComponent<UnityEngine.UI.Button> ().onClick.RemoveListener (LoftButtonClick); 
    CancelInvoke ("ActivateLoftButton");
    mGameManager.pCoreEngineRef.CoreBattingObj.GetComponent<CoreBattingScript> ()._IsFTUE = false;
    GamePlayEventBroadcasting.UnRegisterGamePlayEventCallback (GamePlayEventReceiver);
    StateFtueInCoreLoopSecondBall.UnRegisterSwipeDetectiontutCallBack (OnSwipeDetectionTut);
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

  void LoftButtonClick() {
    // Disabled after the first tap so power and unpause are applied only once; ActivateLoftButton
    // makes it interactable again.
    _LoftButton.GetComponent<UnityEngine.UI.Button> ().interactable = false;
    mGameManager.pCoreEngineRef.CEI_setPowerStatus (true);
    mGameManager.pCoreEngineRef.CEI_setPauseStatus (false);
    for (int lIndex = 0; lIndex < _LoftButtonTutGOS.Length; ++lIndex) {
      _LoftButtonTutGOS [lIndex].SetActive (false);
    }
  }

  public void GamePlayEventReceiver(GamePlayEventBroadcasting.Event aEvent) {
    // Events other than BOWLER_RUNNING are ignored.
    switch (aEvent) {
    case GamePlayEventBroadcasting.Event.BOWLER_RUNNING:
      // Each BOWLER_RUNNING event schedules another activation two seconds later; pending ones are
      // cancelled on disable.
      Invoke ("ActivateLoftButton", 2f);
      break;
    }
  }

  public void ActivateLoftButton() {
    _LoftButton.SetActive (true);
    _LoftButton.GetComponent<UnityEngine.UI.Button> ().interactable = true;
    // The pause is set after the button becomes interactable, so the tap in LoftButtonClick is
    // what resumes play.
    mGameManager.pCoreEngineRef.CEI_setPauseStatus (true);
    for (int lIndex = 0; lIndex < _LoftButtonTutGOS.Length; ++lIndex) {
      _LoftButtonTutGOS [lIndex].SetActive (true);
    }
  }
  #endregion
		
  #region Private Member Fields
  [SerializeField]private GameObject _LoftButton;
  [SerializeField]private GameObject[]
    _SwpieDirectionTutGOS;
  [SerializeField]private GameObject[]
    _LoftButtonTutGOS;

  private GameManager mGameManager;
  #endregion
}
