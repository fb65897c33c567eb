/*
 * Shows the tutorial overlay that matches the current gameplay state: each serialized Item pairs a
 * GamePlayState with a GameObject. On every state change the previous state's object is hidden and
 * the new one's is shown. Awake hides all overlays and the swipe recorder, binds the canvas to the
 * UI camera and assigns localization terms to the tutorial texts. Once the game reports a
 * successful load, the match is started. Callbacks are registered only while enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class UiIngameFTUE : MonoBehaviour {

    #region INNER_CLASS
    /// <summary>
    /// Filled in the inspector; at most one entry per state, see pDict_FTUE_UI.
    /// </summary>
    [System.Serializable]
    public struct Item {
        public GamePlayState _State;
        public GameObject _UIGO;
    }
    #endregion
    #region PUBLIC_MEMBERS
    public GameObject _SwipeRecorder;    
    [SerializeField]
    private List<Item> _List_FTUEUI = null;
    private Dictionary<GamePlayState, GameObject> mDict_FTUE_UI = null;

    public Text _TextFtueSwipe1;
    public Text _TextFtueTapRun;
    public Text _TextFtueTapLoft;
    public Text _TextFtueSwipe2;
    public Text _TextFtueFinish;

    public Text _TextTapToContinue;

    #endregion

    #region PRIVATE_MEMBERS
    private GameManager mGameManagerRef;

    /// <summary>
    /// Starts at the first-ball tutorial state, so the first change hides that state's overlay if
    /// it has one.
    /// </summary>
    private GamePlayState mState = GamePlayState.STATE_FTUE_IN_CORE_LOOP_FIRST_BALL;
    #endregion

    #region PROPERTIES
    public Dictionary<GamePlayState, GameObject> pDict_FTUE_UI {
        get {
            // Built once from the list on first access, so later list edits are not seen.
            // Dictionary.Add throws if two items share a state.
            if (mDict_FTUE_UI == null) {
                mDict_FTUE_UI = new Dictionary<GamePlayState, GameObject>();

                for (int i = 0; i < _List_FTUEUI.Count; i++) {
                    mDict_FTUE_UI.Add(_List_FTUEUI[i]._State, _List_FTUEUI[i]._UIGO);
                }

            }

            return mDict_FTUE_UI;
        }
    }

    public GameManager pGameManagerRef {
        get { return mGameManagerRef; }
    }
    #endregion

    #region UNITY_CALLBACKS
    void Awake() {

        // Needs a Canvas on this same object; GetComponent returns null otherwise and the
        // assignment throws.
        GetComponent<Canvas>().worldCamera = ss.UiScreenManager.pInstance._UiCamera;

        _SwipeRecorder.SetActive(false);

        for (int i = 0; i < _List_FTUEUI.Count; i++) {
            _List_FTUEUI[i]._UIGO.SetActive(false);
        }

        _TextFtueSwipe1.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_FTUE_SWIPE1.ToString();
        _TextFtueTapRun.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_FTUE_TAP_RUN.ToString();
        _TextFtueTapLoft.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_FTUE_TAP_LOFT.ToString();
        _TextFtueSwipe2.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_FTUE_SWIPE2.ToString();
        _TextFtueFinish.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_FTUE_FINISH.ToString();
        _TextTapToContinue.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_TAP_TO_CONTINUE.ToString();
    }

    void OnEnable() {
        GameManager.RegisterGameLoadSuccessCallBack(OnGameLoadedSuccessfully);
        GamePlayBase.RegisterStateChangeCallBack(OnGamePlayStateChange);
        RunScript.OnRunButtonEvent += OnRunButton;
    }
    void OnDisable() {
        GameManager.UnRegisterGameLoadSuccessCallBack(OnGameLoadedSuccessfully);
        GamePlayBase.UnRegisterStateChangeCallBack(OnGamePlayStateChange);
        RunScript.OnRunButtonEvent -= OnRunButton;
    }

    void Update() {

    }

    private void OnRunButton(RunScript.RunButtonType aType, bool aStatus) {
    }
    #endregion
    #region PUBLIC_METHODS
    #endregion

    #region PRIVATE_METHODS
    private void OnGameLoadedSuccessfully() {
        // The GameManager is found on the first load and reused afterwards.
        if (mGameManagerRef == null) {
            mGameManagerRef = FindObjectOfType<GameManager>();
        }

        mGameManagerRef.StartMatch(false);
    }

    private void OnGamePlayStateChange(GamePlayState aState) {
        GameObject lGO;
        // TryGetValue skips states without an overlay. Example: going from a state with none to
        // one with an overlay only shows the new overlay. Repeating the same state hides and
        // re-shows it, so it stays visible.
        if (pDict_FTUE_UI.TryGetValue(mState, out lGO)) {
            lGO.SetActive(false);
        }

        if (pDict_FTUE_UI.TryGetValue(aState, out lGO)) {
            lGO.SetActive(true);
        }

        mState = aState;
    }


    public void ActivateSwipeRecorder(string aRegion, UIFTUESwipeRecoreder.OnSwipeCallBack aCallBack) {
        // The recorder is activated before RecordForRegion is called, and it must carry a
        // UIFTUESwipeRecoreder component.
        _SwipeRecorder.SetActive(true);
        _SwipeRecorder.GetComponent<UIFTUESwipeRecoreder>().RecordForRegion(aRegion, aCallBack);
    }
    #endregion
}
