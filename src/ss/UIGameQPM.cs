/*
 * Runs the quick-play game screen. It shuts itself off unless the current mode is QuickPlay, then
 * waits for the game manager's load event to clone the HUD, batsman-selection and scoreboard
 * prefabs under itself. Game-manager state changes drive it from there: RUNNING fades the HUD in,
 * and OVER resets the VR camera and spectators, then fills the scoreboard and reports good or poor
 * progression to the HUD. The scoreboard shows either a multiplayer score comparison or the
 * single-player result. A revive trigger from the gameplay side revives the batsman straight away,
 * while separate handlers cover a gem-paid revive and giving up.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using System.Collections;

namespace ss
{
	/// <summary>
	/// Screen object for quick play; most of its work happens in callbacks registered with
	/// GameManager and GamePlayBase.
	/// </summary>
	public class UIGameQPM : UiScreen
	{
		/// <summary>
		/// Child pages that the season game mode opens with ShowChildScreen; each value is the
		/// screen id of that child.
		/// </summary>
		public enum Page
		{
			eForScoreBoard = UiScreenID.SCREEN_SEASON_MODE_SCORE_BOARD,
			eForBatsmanSelection = UiScreenID.SCREEN_SEASON_MODE_BATSMAN_SELECTION
		}

        /// <summary>
        /// Child most recently shown by ShowChildScreen; while it stays set, a request for the same
        /// id is ignored.
        /// </summary>
        private UiScreen mOverlayScreen;
		public GameManager _RefGameManager;

		public Text bowlerSpeed;
		public Text bowlerName;

		public InterCommunication interCom;

		public UIQuickPlayModeHud _PFUISeasonModeHud;
		public UIQuickPlayModeBatsmanSelection _PFUISeasonModeBatsmanSelection;
		public UIQuickPlayModeScoreBoard _PFUISeasonModeScoreBoard;

		/// <summary>
		/// Clones of the three prefab fields above, created once the game has loaded; they stay
		/// null until then.
		/// </summary>
		private UIQuickPlayModeHud mUISeasonModeHudRef = null;
		private UIQuickPlayModeBatsmanSelection mUISeasonModeBatsmanSelection = null;
		private UIQuickPlayModeScoreBoard mUISeasonModeScoreBoard = null;
			
		/// <summary>
		/// Read from the profile in Start.
		/// </summary>
		private MatchDataBase mMatchData;
		/// <summary>
		/// HUD interface taken from the HUD clone; ShowHUD, HideHUD and PauseGame call it, so they
		/// need the load event to have run first.
		/// </summary>
		private IGameHUD mHUDUI;

		/// <summary>
		/// Revive price in premium currency; it is compared with the player's balance and passed to
		/// ConsumePremiumCurrency.
		/// </summary>
		private int GemCount;



		protected override void Awake()
		{
			base.Awake();

			mID = UiScreenID.SCREEN_SEASON_MODE_GAME;

			// Any other mode deactivates the screen and returns before the screen stack is
			// cleared.
			if(ProfileManager.Instance.GetCurrGameMode() != GameMode.QuickPlay)
			{
				this.gameObject.SetActive(false);
				return;
			}

			// Reached only in quick play.
			UiScreenManager.pInstance.ClearStack(false);
		}
		public override bool DeActivateOnBack()
		{
			return false;
		}


		// Use this for initialization
		protected override void Start ()
		{
			base.Start();
			mMatchData = ProfileManager.Instance.GetCurrPlayingMatchData();
			// Both callbacks are registered here and removed in OnDisable; the load callback also
			// removes itself the first time it fires.
			GameManager.RegisterGameLoadSuccessCallBack(GameLoadSuccessfulEventReceiver);
			GameManager.RegisterGameManagerStateChangeCallBack(GameManagerStateChangeReceiver);
		}
        public  override void ShowChildScreen(int SCREEN_ID)
        {
            // Shows the first child whose pID equals SCREEN_ID and remembers it; an id that
            // matches the remembered child, or matches no child, changes nothing. Example: two
            // requests for the scoreboard in a row, and the second returns at the first check.
            int count = mChildScreens.Count;
            if(mOverlayScreen != null && SCREEN_ID == mOverlayScreen.pID)
            {
                return;
            }
            for(int i = 0; i < count; i++)
            {
                if(SCREEN_ID == mChildScreens[i].pID)
                {  
                    mOverlayScreen = mChildScreens[i];
                    mChildScreens[i].Show();
                    return;
                }
            }

        }

		void OnEnable()
		{
			// The revive trigger follows enable and disable, while the game-manager callbacks are
			// registered in Start.
			GamePlayBase.RegisterRevivePopupTriggerCallback(OnReviveTriggered);
		}
		void OnDisable()
		{
			GamePlayBase.UnRegisterRevivePopupTriggerCallback(OnReviveTriggered);
			GameManager.UnRegisterGameLoadSuccessCallBack(GameLoadSuccessfulEventReceiver);
			GameManager.UnRegisterGameManagerStateChangeCallBack(GameManagerStateChangeReceiver);
		}

		private void OnReviveTriggered()
		{
			CallGemRevivePopup();
		}

		void CallGemRevivePopup()
		{
			StartCoroutine(WaitCallGemRevivePopup());
		}
		/// <summary>
		/// Revives at once without showing any popup; the coroutine finishes on its first step.
		/// </summary>
		IEnumerator WaitCallGemRevivePopup()
		{
			_RefGamePlayAdapter.Revive();
			yield break;
		}
		void ResultByGemRevivePopup(int aResult)
		{
			// -1 only shows a toast that the back key does not work; 3 gives up; 4 revives only
			// when the balance covers GemCount. For example, a price of 10 with 8 gems does
			// nothing, while with 10 gems it goes on to ByGemRevivePopup. Other values are
			// ignored.
			if(aResult == -1)
			{
				ShowToast.Instance.ShowToastOnUiThread(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_BACK_KEY_IS_NOT_WORK.ToString()));
			}
			else if(aResult == 3)//Give Up
			{
				GiveUpByGemRevivePopup();
			}
			else if(aResult == 4)//Revive
			{
				if(GemCount > ProfileManager.Instance.GetCurrPremiumCurrencyCnt())
				{
				}
				else
				{
					ByGemRevivePopup();	
				}	

			}
		}
		void GiveUpByGemRevivePopup()
		{
			_RefGamePlayAdapter.CancelRevive();
			// Plays the crowd ambience again once the revive is cancelled.
			SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_AMBIENT, true, 1.0f);
			CallAnalyticsForRevive (false);
		}
		public void ByGemRevivePopup()
		{
			// ConsumePremiumCurrency reports whether the gems were taken; the revive, analytics
			// and crowd sound follow only when it succeeds.
			if(ProfileManager.Instance.ConsumePremiumCurrency(GemCount, false, true)){
				_RefGamePlayAdapter.Revive();
				CallAnalyticsForRevive (true, GemCount, "Gems");
				SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_AMBIENT, true, 1.0f);
			}else{

			}
		}
		void ResultNoGemPopup(int aResult)
		{

		}
		void CloseNoGemPopup()
		{

		}
		void GameLoadSuccessfulEventReceiver()
		{
			//Disabling the callback here!!
			GameManager.UnRegisterGameLoadSuccessCallBack(GameLoadSuccessfulEventReceiver);

			// The gameplay instance is cast with as, so a type other than GamePlayBase leaves null
			// here.
			_RefGamePlayAdapter = _RefGameManager.pGamePlayInstance as GamePlayBase;

			// Clones are parented to this screen; the self-unregistration above keeps a repeated
			// load event from cloning them again.
			mUISeasonModeHudRef = Instantiate(_PFUISeasonModeHud,transform) as UIQuickPlayModeHud;
			mUISeasonModeBatsmanSelection = Instantiate(_PFUISeasonModeBatsmanSelection, transform) as UIQuickPlayModeBatsmanSelection;
			mUISeasonModeScoreBoard = Instantiate(_PFUISeasonModeScoreBoard,transform) as UIQuickPlayModeScoreBoard;

			mHUDUI = mUISeasonModeHudRef.GetComponent<IGameHUD>();
      	}
		void GameManagerStateChangeReceiver(GameManagerStates aState)
		{
			// OVER tears down the match view and shows results; RUNNING brings the HUD in; other
			// states are ignored.
			if(aState == GameManagerStates.OVER)
			{
				SoundManager.Instance.StopSFXSound();
				VRManager.pVRManagerInstance.gvrRecticlePointer.SetActive(true);
			
				// disable Spectaror as game is over
				VRManager.pVRManagerInstance.charectorParent.gameObject.SetActive(false);
				if(VRManager.pVRManagerInstance.telreliaParentTransform)
					VRManager.pVRManagerInstance.telreliaParentTransform.gameObject.SetActive(false);

				// On GameOver, set fixed values for camera
				VRManager.pVRManagerInstance.playerTrns.position = new Vector3(0f, 3f, -10f);
				// x and z are copied from the x and z components of the striker's head-root
				// rotation quaternion; y is zero.
				VRManager.pVRManagerInstance.playerTrns.eulerAngles = new Vector3(VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.rotation.x, 0f, VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.rotation.z);
				VRManager.pVRManagerInstance.pCameraHandlerInstance.cameraMountObjectInside.GetComponent<HeadRootValue>().diffZ = 0f;
				bowlerSpeed.text = string.Empty;
				bowlerName.text = string.Empty;

				// Multiplayer always opens the scoreboard and swaps in the multiplayer board
				// before deciding the outcome.
				if(VRManager.pVRManagerInstance.isMultiplayer)
				{
					VRManager.pVRManagerInstance.pUISeasonModeHud._waitingScreenForResult.SetActive(false);
					if(VRManager.pVRManagerInstance.pUISeasonModeBatsmanSelection.gameObject.activeSelf)
					{
						VRManager.pVRManagerInstance.pUISeasonModeBatsmanSelection.OnContinue();
					}
					ShowChildScreen(UiScreenID.SCREEN_SEASON_MODE_SCORE_BOARD);

					mUISeasonModeScoreBoard.QPScoreBoard.SetActive(false);
					mUISeasonModeScoreBoard.MPScoreBoard.SetActive(true);

					// A disconnected client only gets the disconnected panel: no winner text and
					// no progression update.
					if(VRManager.pVRManagerInstance.isCientDisconnected)
					{
						mUISeasonModeScoreBoard.clientDisconnected.SetActive(true);
					}
					else
					{
						// The higher score wins, and the local player is matched by
						// whoAmIBelongTo. Example: at 120 to 118 the player-one-won text is set; a
						// device whose whoAmIBelongTo is Player1 shows won_MP and reports
						// PERFORMANCE_GOOD, and any other shows lost_MP with PERFORMANCE_POOR.
						if(interCom.player1SocreValue > interCom.player2SocreValue)
						{
							mUISeasonModeScoreBoard.MPResult.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_PLAYER1_WON.ToString());

							if(VRManager.pVRManagerInstance.whoAmIBelongTo == "Player1")
							{
								mUISeasonModeScoreBoard.won_MP.SetActive(true);
								VRManager.pVRManagerInstance.pUISeasonModeHud.UpdateQuickPlayModeProgression((int)ModePerformanceResult.PERFORMANCE_GOOD);
							}
							else
							{
								mUISeasonModeScoreBoard.lost_MP.SetActive(true);
								VRManager.pVRManagerInstance.pUISeasonModeHud.UpdateQuickPlayModeProgression((int)ModePerformanceResult.PERFORMANCE_POOR);
							}
						}
						else if(interCom.player1SocreValue < interCom.player2SocreValue)
						{
							mUISeasonModeScoreBoard.MPResult.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_PLAYER2_WON.ToString());

							if(VRManager.pVRManagerInstance.whoAmIBelongTo == "Player2")
							{
								mUISeasonModeScoreBoard.won_MP.SetActive(true);
								VRManager.pVRManagerInstance.pUISeasonModeHud.UpdateQuickPlayModeProgression((int)ModePerformanceResult.PERFORMANCE_GOOD);
							}
							else
							{
								mUISeasonModeScoreBoard.lost_MP.SetActive(true);
								VRManager.pVRManagerInstance.pUISeasonModeHud.UpdateQuickPlayModeProgression((int)ModePerformanceResult.PERFORMANCE_POOR);
							}
						}
						else
						{
							// A draw counts as poor performance.
							mUISeasonModeScoreBoard.draw_MP.SetActive(true);
							VRManager.pVRManagerInstance.pUISeasonModeHud.UpdateQuickPlayModeProgression((int)ModePerformanceResult.PERFORMANCE_POOR);
						}
					}
				}
				else
				{

					// Single player uses the quick-play board; only LOST, WON and TIE open the
					// scoreboard, and a tie plays no sound and counts as poor.
					mUISeasonModeScoreBoard.QPScoreBoard.SetActive(true);
					mUISeasonModeScoreBoard.MPScoreBoard.SetActive(false);
					if(_RefGameManager.pGamePlayInstance.pResult == GameResult.LOST)
					{
						SoundManager.Instance.PlayUISound(SoundManager.UISOUND.LOSE, false, 1.0f);
						VRManager.pVRManagerInstance.pUISeasonModeHud.UpdateQuickPlayModeProgression((int)ModePerformanceResult.PERFORMANCE_POOR);

						ShowChildScreen(UiScreenID.SCREEN_SEASON_MODE_SCORE_BOARD);
					}
					else if(_RefGameManager.pGamePlayInstance.pResult == GameResult.WON)
					{
						SoundManager.Instance.PlayUISound(SoundManager.UISOUND.WIN, false, 1.0f);
						VRManager.pVRManagerInstance.pUISeasonModeHud.UpdateQuickPlayModeProgression((int)ModePerformanceResult.PERFORMANCE_GOOD);
						ShowChildScreen(UiScreenID.SCREEN_SEASON_MODE_SCORE_BOARD);
					}
					else if(_RefGameManager.pGamePlayInstance.pResult == GameResult.TIE)
					{
						VRManager.pVRManagerInstance.pUISeasonModeHud.UpdateQuickPlayModeProgression((int)ModePerformanceResult.PERFORMANCE_POOR);
						ShowChildScreen(UiScreenID.SCREEN_SEASON_MODE_SCORE_BOARD);
					}
				}
			}
			else if(aState == GameManagerStates.RUNNING)
			{
				ShowAnimationHUD();
				VRManager.pVRManagerInstance.vrHelpMessage.SetActive(false);


			}
		}

		/// <summary>
		/// Sets the HUD to 0.85 alpha, then after a 2 s delay tweens it to fully opaque over 0.3 s.
		/// It needs the HUD clone, so it cannot run before the load event.
		/// </summary>
		public void ShowAnimationHUD()
		{
			VRManager.pVRManagerInstance.gvrRecticlePointer.SetActive(true);
			mUISeasonModeHudRef.GetComponent<CanvasGroup>().alpha = 0.85f;
			LeanTween.alphaCanvas(mUISeasonModeHudRef.GetComponent<CanvasGroup>(), 1.0f, 0.3f).setDelay(2f);
		}

		public void ShowHUD()
		{
			mHUDUI.HideUI(false);
		}
		public void HideHUD()
		{
			mHUDUI.HideUI(true);
		}

		public void PauseGame()
		{
			mHUDUI.OnPause(true);
		}
		/// <summary>
		/// The defaults record a revive that cost nothing and names no source.
		/// </summary>
		void CallAnalyticsForRevive(bool isRevived, int gemCount = 0, string reviveBy = ""){
			// Explicit cast: this throws if the current match data is not QuickPlayModeMatchData.
			int Ii = ((QuickPlayModeMatchData) ProfileManager.Instance.GetCurrPlayingMatchData())._MatchIndexInFixture;

			// Takes the on-strike batsman's name if that batsman is out, otherwise the
			// non-striker's name.
			string aUserOut = (_RefGamePlayAdapter.pScoreCardData.pBattingLineup._BatsManOnStrike.IsOut)?_RefGamePlayAdapter.pScoreCardData.pBattingLineup._BatsManOnStrike.AssignedCricketer._Name:_RefGamePlayAdapter.pScoreCardData.pBattingLineup._BatsManNonStrike.AssignedCricketer._Name;
		}
	}
}
