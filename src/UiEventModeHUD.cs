using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using I2.Loc;
using ss;

/// <summary>
/// The event match's HUD (screen 21): the score, bowl and run controls of its UIHudPlaceHolder and
/// UIHudHeader, the target, and the pause with its resume, exit (the match is kept and goes on
/// later) and forfeit (a loss).
/// </summary>
public class UiEventModeHUD : UiOverlayScreen
{
    public GameObject _MainPanel;
    public Text _TextTarget;

    private UiEventGame mRefUiGame;
    private PausePopup mRefPausePopup;
    private UiDialog mRefExit;

    protected override void Awake()
    {
        base.Awake();
        mID = UiScreenID.SCREEN_EVENT_HUD;
        mRefUiGame = GetComponentInParent<UiEventGame>();
        GetComponentInChildren<UIHudPlaceHolder>().Init(mRefUiGame._RefGameManager.pCoreEngineRef);
        _TextTarget.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_TARGET.ToString()) + " " + ProfileManager.Instance.GetCurrPlayingMatchData()._TargetScore;
    }

    public void OnPause()
    {
        SoundManager.Instance.PauseAllAudio();
        mRefUiGame._RefGameManager.pCoreEngineRef.CEI_setPauseStatus(true);
        mRefPausePopup = UiScreenManager.pInstance.ShowPopup("PfPausePopup", ResultPausePopup, true, true) as PausePopup;
        mRefPausePopup.SetInfo(mRefUiGame._RefGameManager.pCoreEngineRef.getCoreCamera());
        mRefPausePopup.SetTitleText(LocalizationKey.KEY_PAUSE_POPUP_TITLE);
        // An event match has no restart and no help of its own.
        mRefPausePopup.SetButtonOff(1);
        mRefPausePopup.SetButtonOff(2);
    }

    /// <summary>
    /// The pause popup's resume (1, or back), exit (4) and forfeit (5).
    /// </summary>
    void ResultPausePopup(int aResult)
    {
        if (aResult == -1 || aResult == 1)
        {
            mRefPausePopup.Hide();
            ResumeGame();
        }
        else if (aResult == 4)
        {
            ShowConfirmation(LocalizationKey.KEY_EXITEVENT_POPUP_TITLE, LocalizationKey.KEY_EXITEVENT_POPUP_INFO, ResultExitPopup);
        }
        else if (aResult == 5)
        {
            ShowConfirmation(LocalizationKey.KEY_FORFEIT_POPUP_TITLE, LocalizationKey.KEY_FORFEIT_POPUP_INFO, ResultForfietPopup);
        }
    }

    void ShowConfirmation(LocalizationKey aTitle, LocalizationKey aBody, UiDialog.ButtonPress aResult)
    {
        mRefExit = UiScreenManager.pInstance.ShowPopup("PfGenericPopup2Btn", aResult, true, true);
        mRefExit.SetTitleText(aTitle);
        mRefExit._TextBody.gameObject.GetOrAddComponent<Localize>().Term = aBody.ToString();
        mRefExit._TextButton[0].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_YES.ToString();
        mRefExit._TextButton[1].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_NO.ToString();
    }

    /// <summary>
    /// Leaving saves the balls played (GamePlayEventMode on leaving the scene): the match goes on
    /// from the team selection's Continue.
    /// </summary>
    void ResultExitPopup(int aResult)
    {
        if (aResult == UiDialog.BTN_YES)
        {
            SoundManager.Instance.StopAllAudio();
            LeaveMatch();
            MainContoller.pInstance.SwitchScene("Home", LoadSceneMode.Single);
        }
        else if (aResult == UiDialog.BTN_NO)
        {
            mRefExit.Hide();
        }
    }

    void ResultForfietPopup(int aResult)
    {
        if (aResult == UiDialog.BTN_YES)
        {
            LeaveMatch();
            GamePlayBase lGamePlay = mRefUiGame._RefGamePlayAdapter;
            lGamePlay.pLoseReason = "Forfeited";
            lGamePlay.DeleteSavedMatch();
            lGamePlay.pResult = GameResult.LOST;
            lGamePlay.ChangeState(GamePlayState.STATE_GAME_OVER);
        }
        else if (aResult == UiDialog.BTN_NO)
        {
            mRefExit.Hide();
        }
    }

    void LeaveMatch()
    {
        mRefExit.HideImmediately();
        mRefPausePopup.HideImmediately();
        ResumeGame();
    }

    void ResumeGame()
    {
        mRefUiGame._RefGameManager.pCoreEngineRef.CEI_setPauseStatus(false);
        SoundManager.Instance.ResumeAllAudio();
    }
}
