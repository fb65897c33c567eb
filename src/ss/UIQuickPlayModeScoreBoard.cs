/*
 * Drives the quick play scoreboard overlay on its UIGameQPM parent. Show hides the character
 * objects while the engine is unpaused, fills the fanfare labels from localization, and calls
 * ReSet to compute the score figures. It then hides the run camera, which OnDisable restores, and
 * shows a result panel with fanfare buttons when the game manager state is OVER, or the summary
 * otherwise. OnContinue returns to the season HUD mid-match or loads Home once the match is over.
 * Forfeiting goes through a two-button popup and ResultForfietPopup, which ends the match as LOST
 * and rebuilds the texts through ReSet.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Text;

namespace ss
{
    /// <summary>
    /// U I quick play mode score board.
    /// </summary>
    public class UIQuickPlayModeScoreBoard : UiOverlayScreen
    {
        #region Events
        /// <summary>
        /// This event is Fired when Restart Button is pressed.
        /// </summary>
        public static event OnQuickPlayRestart onQuickPlayRestart;

        /// <summary>
        /// On the quick play restart.
        /// </summary>
        public delegate void OnQuickPlayRestart();
        #endregion

        #region Fields
        /// <summary>
        /// When the match is over, Show turns on at most one of these three to match the game
        /// result and turns summary off; OnSummary turns all three off again.
        /// </summary>
        public GameObject win;
        public GameObject lost;
        public GameObject draw;
        public GameObject summary;

        public GameObject won_MP;
        public GameObject lost_MP;
        public GameObject draw_MP;
        public GameObject clientDisconnected;


        /// <summary>
        /// FanfareBtns appear with the result panels in Show and are hidden by OnSummary; ReSet
        /// hides MPScoreBoard while the match is not over.
        /// </summary>
        public GameObject FanfareBtns;
        public GameObject QPScoreBoard;
        public GameObject MPScoreBoard;


        public Text MPResult;
        /// <summary>
        /// ReSet sets this to the localized scorecard title.
        /// </summary>
        [SerializeField]
        public Text _HeaderText;
        /// <summary>
        /// Holds the state-dependent line from ReSet: chase figures mid-match, or the win, draw or
        /// lose message once the match is over.
        /// </summary>
        [SerializeField]
        public Text _InfoTxt;
        /// <summary>
        /// Filled in ReSet from a localized template with runs, wickets, complete overs, balls of
        /// the current over, match overs and run rate, passed in that order.
        /// </summary>
        [SerializeField]
        public Text _TargetInfoTxt;
        [SerializeField]
        public Text _ContinueTxt;


        /// <summary>
        /// These labels are refilled from localization on every Show. The won-by label takes the
        /// wickets term and the lose-by label takes the runs term, each with a leading space.
        /// </summary>
        [Header("Fanfare Text Fields")]
        [SerializeField]
        public Text _FanfareDrawTitleTxt;
        [SerializeField]
        public Text _FanfareDrawMessageTxt;
        [SerializeField]
        public Text _FanfareDrawBottomTxt;
        [SerializeField]
        public Text _FanfareWonTitleTxt;
        [SerializeField]
        public Text _FanfareWonMessageTxt;
        [SerializeField]
        public Text _FanfareWonByRunsTxt;
        [SerializeField]
        public Text _FanfareLoseTitleTxt;
        [SerializeField]
        public Text _FanfareLoseMessageTxt;
        [SerializeField]
        public Text _FanfareLoseByRunsTxt;

        [SerializeField]
        public Text _RestartOnFanfare;
        [SerializeField]
        public Text _SummaryOnFanfare;
        [SerializeField]
        public Text _ContinueOnFanfare;

        /// <summary>
        /// _ForfeitBtn is hidden in Awake; _backButton is hidden whenever the summary is shown.
        /// </summary>
        [Header("Summary")]
        [SerializeField]
        public Button _ForfeitBtn;
        [SerializeField]
        public Button _backButton;

        /// <summary>
        /// ReSet sets requiredrun to the target minus runs scored, so it goes negative once the
        /// target is passed. Example: target 100 with 70 scored gives 30.
        /// </summary>
        [Space(50f)]
        private int requiredrun;
        /// <summary>
        /// The wickets remaining.
        /// </summary>
        private int wicketsRemaining;
        /// <summary>
        /// On a win, Show writes wicketsRemaining here, passing the number's text through
        /// GetTermValue.
        /// </summary>
        [SerializeField]
        public Text _WonByWicketsText;

        /// <summary>
        /// On a loss, Show writes the absolute value of requiredrun here, also passed through
        /// GetTermValue.
        /// </summary>
        [SerializeField]
        public Text _RunLostText;

        /// <summary>
        /// The m ref exit.
        /// </summary>
        private UiDialog mRefExit;
        /// <summary>
        /// The m is run camera.
        /// </summary>
        private bool mIsRunCamera = false;
        /// <summary>
        /// The m ref core camera script.
        /// </summary>
        private CoreCameraScript mRefCoreCameraScript;
        /// <summary>
        /// The m balls remaining.
        /// </summary>
        private int mBallsRemaining;
        /// <summary>
        /// The m is first time.
        /// </summary>
        private bool mIsFirstTime = true;
        /// <summary>
        /// The m target info string.
        /// </summary>
        private StringBuilder mTargetInfoString = new StringBuilder();
        #endregion

        #region Unity_Callbacks
        protected override void Awake()
        {
            base.Awake();
            mID = 48;
            _ForfeitBtn.gameObject.SetActive(false);
            // Registers this scoreboard on the VRManager singleton so it can be reached from
            // there.
            VRManager.pVRManagerInstance.pUIQuickPlayModeScoreBoard = this;
        }
        #endregion
        #region Public_Callbacks
        /// <summary>
        /// Show this instance.
        /// </summary>
        public override void Show()
        {
            Hide();
            base.Show();
            // Only while the core engine is not paused are the characters and the Telrelia parent
            // hidden and the helmet view moved. OnContinue re-enables the same objects without
            // checking the pause state.
            if (!transform.parent.GetComponent<UIGameQPM>()._RefGameManager.pCoreEngineRef.CEI_getPauseStatus())
            {
                VRManager.pVRManagerInstance.charectorParent.gameObject.SetActive(false);
                if(VRManager.pVRManagerInstance.telreliaParentTransform)
                {
                    VRManager.pVRManagerInstance.telreliaParentTransform.gameObject.SetActive(false);
                }
                if(VRManager.pVRManagerInstance.isHelmet)
                {
                    // The view is moved only when the striker's name does not contain "Telrelia".
                    if(!VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().name.Contains("Telrelia"))
                    {
                        // This is the fixed helmet-mode viewing position; OnContinue sets the same
                        // values.
                        VRManager.pVRManagerInstance.playerTrns.position = new Vector3(0f, 2.16f, -12.0f);
                        // Euler x and z are taken from the x and z components of the striker head
                        // root's quaternion rotation, and y is set to zero.
                        VRManager.pVRManagerInstance.playerTrns.eulerAngles = new Vector3(VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.rotation.x,
                                                                                  0f,
                                                                                  VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.rotation.z);

                    }
                }
            }   

            // The label texts are looked up again on each Show rather than once in Awake.
            _FanfareDrawTitleTxt.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_DRAW_TXT.ToString());
            _FanfareDrawMessageTxt.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_DRAW_MESSAGE.ToString());
            _FanfareDrawBottomTxt.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_DRAW_BOTTOM_MSG.ToString());

            _FanfareWonTitleTxt.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_WON_TXT.ToString());
            _FanfareWonMessageTxt.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_WON_MESSAGE.ToString());
            _FanfareWonByRunsTxt.text = " " + I2Utility.Instance.GetTermValue(LocalizationKey.KEY_WICKETS_TEXT.ToString());

            _FanfareLoseTitleTxt.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_LOSE_TXT.ToString());
            _FanfareLoseMessageTxt.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_LOSE_MESSAGE.ToString());
            _FanfareLoseByRunsTxt.text = " " + I2Utility.Instance.GetTermValue(LocalizationKey.KEY_RUNS_TEXT.ToString());

            _ContinueTxt.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_CONTINUE.ToString());

            _RestartOnFanfare.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_RESTART.ToString());
            _SummaryOnFanfare.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_SUMMARY.ToString());
            _ContinueOnFanfare.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_CONTINUE.ToString());

            // ReSet must run before the result branch below, because requiredrun and
            // wicketsRemaining are computed only in ReSet.
            ReSet();
            mRefCoreCameraScript = ((UIGameQPM)mParent)._RefGameManager.pCoreEngineRef.getCoreCamera();
            // Records whether the run camera was active, so OnDisable re-enables it only in that
            // case; an inactive run camera is left untouched.
            mIsRunCamera = mRefCoreCameraScript.runCam.gameObject.activeSelf;
            if (mIsRunCamera)
            {
                mRefCoreCameraScript.runCam.gameObject.SetActive(false);
            }


            // Result panels appear only when the game manager state is OVER. A result other than
            // LOST, WON or TIE leaves every panel off but still shows FanfareBtns.
            if (((UIGameQPM)mParent)._RefGameManager.pCurrGameManagerState == GameManagerStates.OVER)
            {
                if (((UIGameQPM)mParent)._RefGameManager.pGamePlayInstance.pResult == GameResult.LOST)
                {
                    summary.SetActive(false);
                    lost.SetActive(true);
                    // Abs keeps the shown margin non-negative even if requiredrun is negative.
                    // Example: target 100 with 92 scored shows 8.
                    _RunLostText.text = I2Utility.Instance.GetTermValue(Mathf.Abs(requiredrun).ToString());
                }
                else if (((UIGameQPM)mParent)._RefGameManager.pGamePlayInstance.pResult == GameResult.WON)
                {
                    summary.SetActive(false);
                    win.SetActive(true);
                    _WonByWicketsText.text = I2Utility.Instance.GetTermValue(wicketsRemaining.ToString());
                }
                else if (((UIGameQPM)mParent)._RefGameManager.pGamePlayInstance.pResult == GameResult.TIE)
                {
                    summary.SetActive(false);
                    draw.SetActive(true);
                }
                FanfareBtns.SetActive(true);
            }
            else
            {
                // Mid-match the summary is shown at once, with the back button hidden.
                summary.SetActive(true);
                _backButton.gameObject.SetActive(false);
            }
            // The reticle pointer is enabled on both the over and mid-match paths.
            VRManager.pVRManagerInstance.gvrRecticlePointer.SetActive(true);
        }

        /// <summary>
        /// Raises the summary event.
        /// </summary>
        public void OnSummary()
        {
            // Swaps the fanfare view for the summary: every result panel and the fanfare buttons
            // go off.
            lost.SetActive(false);
            win.SetActive(false);
            draw.SetActive(false);
            FanfareBtns.SetActive(false);
            summary.SetActive(true);
            _backButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Raises the restart event.
        /// </summary>
        public void OnRestart()
        {
            // The flag is set before the scene switch. OnContinue's switch to Home after a
            // finished match does not set it.
            VRManager.pVRManagerInstance.isQuickPlayRestart = true;
            MainContoller.pInstance.SwitchScene("Home", LoadSceneMode.Single);
        }

        /// <summary>
        /// Raises the back event.
        /// </summary>
        public override void OnBack()
        {
            // Base back handling still runs first; the toast then shows the localized back-key
            // message.
            base.OnBack();
            ShowToast.Instance.ShowToastOnUiThread(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_BACK_KEY_IS_NOT_WORK.ToString()));
        }

        /// <summary>
        /// Raises the continue event.
        /// </summary>
        public void OnContinue()
        {
            Debug.LogError("ON CONTINUE BUTTON CLICKED:>>>>>>");
            // Audio calls are skipped when no SoundManager instance exists.
            if (SoundManager.Instance != null)
            {
                SoundManager.Instance.StopAllAudio();
                SoundManager.Instance.PlayUISound(SoundManager.UISOUND.BUTTON_CLICK, false, 1);
            }
            // Mid-match, continue undoes what Show did to the scene and returns to the season mode
            // HUD; after the match it loads the Home scene instead.
            if (((UIGameQPM)mParent)._RefGameManager.pCurrGameManagerState != GameManagerStates.OVER)
            {
                    Hide();
                
                // Re-enables the objects Show hid and repeats the helmet view placement.
                VRManager.pVRManagerInstance.charectorParent.gameObject.SetActive(true);
                if (VRManager.pVRManagerInstance.telreliaParentTransform)
                {
                    VRManager.pVRManagerInstance.telreliaParentTransform.gameObject.SetActive(true);
                }
                if (VRManager.pVRManagerInstance.isHelmet)
                {
                    if (!VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().name.Contains("Telrelia"))
                    {
                        VRManager.pVRManagerInstance.playerTrns.position = new Vector3(0f, 2.16f, -12.0f);
                        VRManager.pVRManagerInstance.playerTrns.eulerAngles = new Vector3(VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.rotation.x,
                                                                                  0f,
                                                                                  VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.rotation.z);

                    }
                }

                ((UIGameQPM)mParent).ShowChildScreen(UiScreenID.SCREEN_SEASON_MODE_HUD);
                ((GamePlaySeasonMode)((UIGameQPM)mParent)._RefGamePlayAdapter).ScoreBoardViewOver();
                // If the engine is still paused, the parent's pause is applied again after the HUD
                // is shown.
                if (((UIGameQPM)mParent)._RefGameManager.pCoreEngineRef.CEI_getPauseStatus())
                {
                    ((UIGameQPM)mParent).PauseGame();
                }
            }
            else
            {
                MainContoller.pInstance.SwitchScene("Home", LoadSceneMode.Single);
            }
        }

        /// <summary>
        /// raises the disable event.
        /// </summary>
        void OnDisable()
        {
            // mIsRunCamera is true only after Show has stored mRefCoreCameraScript, so that
            // reference is set whenever this branch runs.
            if (mIsRunCamera)
            {
                mRefCoreCameraScript.runCam.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// On the foriet.
        /// </summary>
        public void OnForfiet()
        {
            if (SoundManager.Instance != null)
            {
                SoundManager.Instance.PlayUISound(SoundManager.UISOUND.BUTTON_CLICK, false, 1);
            }
            // Nothing changes here. The outcome is decided when ResultForfietPopup receives the
            // popup's answer.
            OnForfietPopup();
        }
        #endregion

        #region Public_Methodss
        /// <summary>
        /// Res the set.
        /// </summary>
        public void ReSet()
        {
            // Rebuilds the scoreboard texts from the adapter's score card and the current match
            // data. Example: 45 balls bowled, 70 runs, 3 wickets, 60 balls to play and a target of
            // 100 give 7.3 of 10 overs and a run rate of 9.33. They also give requiredrun 30,
            // wicketsRemaining 7, 15 balls remaining and a required rate of 12.
            _HeaderText.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_SCORECARD.ToString());
            ScoreCard mScoreCard = ((UIGameQPM)mParent)._RefGamePlayAdapter.pScoreCardData;
            // Splits balls into complete overs and the balls of the current over: 45 gives 7 and
            // 3.
            int mOverBowled = (int)(mScoreCard.pScore.Ball / 6);//one over = 6 balls;
            int mBallBowled = (int)(mScoreCard.pScore.Ball % 6);
            // Integer division drops a partial over, so 63 balls to play gives 10 overs.
            int mMatchOvers = ProfileManager.Instance.GetCurrPlayingMatchData()._BallsToPlay / 6;
            int mRunScored = (int)mScoreCard.pScore.Run;
            int mWickets = (int)mScoreCard.pScore.Wicket;
            // With no balls bowled the run rate is 0 instead of a division by zero; otherwise it
            // is runs per ball times six, rounded to two places.
            double mRunRate = (int)mScoreCard.pScore.Ball == 0 ? 0 : System.Math.Round((double)mRunScored / (int)mScoreCard.pScore.Ball * 6, 2);
            int mRunsToScore = ProfileManager.Instance.GetCurrPlayingMatchData()._TargetScore;
            requiredrun = mRunsToScore - mRunScored;
            // Counts ten wickets per side.
            wicketsRemaining = 10 - mWickets;
            // Match balls minus balls bowled: 60 - (7*6 + 3) = 15.
            mBallsRemaining = mMatchOvers * 6 - (mOverBowled * 6 + mBallBowled);
            // The division is done in double, so with no balls remaining it yields infinity or NaN
            // rather than throwing. Example: 30 / 15 * 6 = 12.
            double mRequriedRunRate = System.Math.Round((double)requiredrun / mBallsRemaining * 6, 2);
            // Empties the reused builder before appending the bowling team name, target and
            // suffix.
            mTargetInfoString.Remove(0,mTargetInfoString.Length);
            mTargetInfoString.Append(I2Utility.Instance.GetTermValue(((UIGameQPM)mParent)._RefGamePlayAdapter.pBowlingTeam._DisplayName));
            mTargetInfoString.Append(" : ");
            mTargetInfoString.Append(mRunsToScore);
            mTargetInfoString.Append("/5");
            string mTemp = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_IPL_SCORE_BOARD_TARGET_TEXT.ToString());
            _TargetInfoTxt.text = string.Format(mTemp, mRunScored.ToString(), mWickets.ToString(), mOverBowled.ToString(), mBallBowled.ToString(), mMatchOvers.ToString(), mRunRate.ToString());
            // While the match is not over, the multiplayer board is hidden. The info line shows
            // required runs, balls remaining and required rate in single player, and is empty in
            // multiplayer.
            if (((UIGameQPM)mParent)._RefGameManager.pCurrGameManagerState != GameManagerStates.OVER)
            {
                MPScoreBoard.SetActive(false);
                string mTemp1 = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_IPL_SCORE_BOARD_GENERAL_TEXT.ToString());
                if (!VRManager.pVRManagerInstance.isMultiplayer)
                {
                    _InfoTxt.text = string.Format(mTemp1, requiredrun.ToString(), mBallsRemaining.ToString(), mRequriedRunRate.ToString());
                }
                else
                {
                    _InfoTxt.text = string.Empty;
                }
            }
            else
            {
                // After the match, the adapter's result picks the message. A win shows wickets in
                // hand, runs equal to the target minus one show the draw text, and anything else
                // shows the lose text with the runs short.
                if (((UIGameQPM)mParent)._RefGamePlayAdapter.pResult == GameResult.WON)
                {
                    string mTemp1 = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_IPL_SCORE_BOARD_WIN_TEXT.ToString());
                    _InfoTxt.text = string.Format(mTemp1, (10 - mWickets).ToString());
                }
                else if ((int)mScoreCard.pScore.Run == mRunsToScore - 1)
                {
                    // Example: target 100 with 99 scored takes this draw branch.
                    string mTemp1 = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_IPL_SCORE_BOARD_DRAW_TEXT.ToString());
                    _InfoTxt.text = mTemp1;
                }
                else
                {
                    string mTemp1 = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_IPL_SCORE_BOARD_LOSE_TEXT.ToString());
                    _InfoTxt.text = string.Format(mTemp1, requiredrun.ToString());
                    _InfoTxt.color = Color.red;
                }
                // Balls bowled are passed as a single total, so 7 overs and 3 balls become 45.
                // CallAnalytics returns early unless the gameplay state is game over.
                CallAnalytics((int)mScoreCard.pScore.Run, mOverBowled * 6 + mBallBowled, mWickets);

            }
        }

        /// <summary>
        /// On the forfiet popup.
        /// </summary>
        private void OnForfietPopup()
        {
            // The opponent's display name is localized before it goes into the body template.
            string mTeamName = I2Utility.Instance.GetTermValue(ProfileManager.Instance.GetCurrPlayingMatchData().GetOppoTeamInfo()._DisplayName);
            // ResultForfietPopup is passed as the popup's result callback.
            mRefExit = UiScreenManager.pInstance.ShowPopup(Res.Prefab.PFGENERICPOPUP2BTN, ResultForfietPopup, true, true);
            mRefExit.SetTitleText(LocalizationKey.KEY_FORFEIT);
            mRefExit.SetBodyText(string.Format(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_IPL_FORFEIT_BODY.ToString()), mTeamName), false);
            // Concatenating with string.Empty turns the enum keys into their names, which
            // SetButtonText then receives.
            mRefExit.SetButtonText(0, string.Empty + LocalizationKey.KEY_YES);
            mRefExit.SetButtonText(1, string.Empty + LocalizationKey.KEY_NO);
            // Colors are built from 0-255 components: (25, 40, 90) for the background and title
            // border, and (73, 108, 190) for both buttons.
            Color TextFalseBorderColor = new Color(25f / 255f, 40f / 255f, 90f / 255f);
            Color TextTrueBorderColor = new Color(73f / 255f, 108f / 255f, 190f / 255f);
            mRefExit.SetBGColor(TextFalseBorderColor);
            mRefExit.SetTitleColor(Color.white, TextFalseBorderColor);
            mRefExit.SetTextBodyColor(Color.white);
            mRefExit.SetButtonColor(0, TextTrueBorderColor, Color.white);
            mRefExit.SetButtonColor(1, TextTrueBorderColor, Color.white);
        }

        /// <summary>
        /// Results the forfiet popup.
        /// </summary>
        /// <param name="aResult">A result.</param>
        private void ResultForfietPopup(int aResult)
        {
            // Only results 3 and 4 are acted on. 3 runs the forfeit, 4 closes the popup and logs
            // analytics, and any other value does nothing.
            if (aResult == 3)
            {
                OnYesForfietPopup();
            }
            else if (aResult == 4)
            {
                OnNoExitPopup();
                // The forfeit-popup flag lets this analytics call pass the game-over check.
                CallAnalytics(0, 0, 0, true, false);
            }
        }

        /// <summary>
        /// Raises the yes forfiet popup event.
        /// </summary>
        private void OnYesForfietPopup()
        {
            // Audio stops and the popup closes at once before the match is marked lost.
            SoundManager.Instance.StopCommentary();
            SoundManager.Instance.StopAllAudio();
            mRefExit.HideImmediately();
            ((UIGameQPM)mParent)._RefGamePlayAdapter.pLoseReason = "Forfeited";
            ((UIGameQPM)mParent)._RefGamePlayAdapter.DeleteSavedMatch();
            ((UIGameQPM)mParent)._RefGamePlayAdapter.pResult = GameResult.LOST;
            ((UIGameQPM)mParent)._RefGamePlayAdapter.ChangeState(GamePlayState.STATE_GAME_OVER);
            // ReSet follows the result and state change, so the texts are rebuilt after the LOST
            // outcome is set.
            ReSet();
            // Both forfeit flags are true here, so the game-over check in CallAnalytics is
            // bypassed.
            CallAnalytics(0, 0, 0, true, true);
        }

        /// <summary>
        /// Raises the no exit popup event.
        /// </summary>
        private void OnNoExitPopup()
        {
            // The no path uses Hide, while the yes path uses HideImmediately.
            mRefExit.Hide();
        }

        /// <summary>
        /// Calls the analytics.
        /// </summary>
        /// <param name="aRunScored">A run scored.</param>
        /// <param name="aBallsTaken">A balls taken.</param>
        /// <param name="aWickets">A wickets.</param>
        /// <param name="aIsForefitPopup">If set to <c>true</c> a is forefit popup.</param>
        /// <param name="aIsForeFit">If set to <c>true</c> a is fore fit.</param>
        private void CallAnalytics(int aRunScored = 0, int aBallsTaken = 0, int aWickets = 0, bool aIsForefitPopup = false, bool aIsForeFit = false)
        {
            // Returns early unless the gameplay state is game over or the call comes from the
            // forfeit popup.
            if (((UIGameQPM)mParent)._RefGamePlayAdapter.pCurrGamePlayState != GamePlayState.STATE_GAME_OVER &&
                    !aIsForefitPopup)
            {
                return;
            }
            // Team names stay empty when a team lookup returns null.
            string mCurrentTeam = string.Empty;
            string mOpponentTeam = string.Empty;
            MatchDataBase mMatchDataBase = ProfileManager.Instance.GetCurrPlayingMatchData();
            TeamDataContainer mTeamA = StaticGameData.Instance.GetTeamInfo(mMatchDataBase._PlayerTeamId, GameMode.QuickPlay);
            if (mTeamA != null)
            {
                mCurrentTeam = I2Utility.Instance.GetTermValue(mTeamA._DisplayName);
            }
            TeamDataContainer mTeamB = StaticGameData.Instance.GetTeamInfo(mMatchDataBase._OpponentTeamId, GameMode.QuickPlay);
            if (mTeamB != null)
            {
                mOpponentTeam = I2Utility.Instance.GetTermValue(mTeamB._DisplayName);
            }
            // Totals are taken across every batsman in the lineup, with missed balls summed into
            // mPressureFree.
            int mPressureFree = 0;
            int mPowerShot = 0;
            int mFour = 0;
            int mSix = 0;
            string mLoseReason = ((UIGameQPM)mParent)._RefGamePlayAdapter.pLoseReason;
            BatsMan[] mBatsmans = ((UIGameQPM)mParent)._RefGamePlayAdapter.pBattingLineup._ListBatsMan;
            for (int i = 0; i < mBatsmans.Length; i++)
            {
                mPressureFree += (int)mBatsmans[i].BallMissed;
                mPowerShot += (int)mBatsmans[i].PowerShots;
                mFour += (int)mBatsmans[i].Fours;
                mSix += (int)mBatsmans[i].Sixs;
            }
            string mResult = string.Empty;
            // A tie is recorded as a loss; any result other than LOST, TIE or WON leaves mResult
            // empty.
            if (((UIGameQPM)mParent)._RefGameManager.pGamePlayInstance.pResult == GameResult.LOST || ((UIGameQPM)mParent)._RefGameManager.pGamePlayInstance.pResult == GameResult.TIE)
            {
                mResult = "Lose";
            }
            else if (((UIGameQPM)mParent)._RefGameManager.pGamePlayInstance.pResult == GameResult.WON)
            {
                mResult = "Win";
            }
            // Casts the current match data to QuickPlayModeMatchData to read its fixture index;
            // any other match data type makes this cast throw.
            int mMatchNo = ((QuickPlayModeMatchData)ProfileManager.Instance.GetCurrPlayingMatchData())._MatchIndexInFixture;
        }
        #endregion
    }

}
