/*
 * Runs the legend-mode game screen. Awake deactivates it outside legend mode; in legend mode it
 * sends a player who has not finished the legend tutorial to a tutorial clone, and it always
 * creates the pre-match panel. On the load event the screen clones the HUD and the win and lose
 * panels. Game over writes the final figures to legendary progression and shows the win or lose
 * child, and RUNNING fades the HUD in unless pre-match info is still visible. A revive trigger
 * picks an ad or gem popup from the revive count and the match's static settings, and the popup
 * buttons act through animation-complete callbacks that cancel, pay for or attempt the revive.
 */
using UnityEngine;
using System.Collections;
using I2.Loc;
using UnityEngine.UI;

namespace ss
{
	public class UiGame : UiScreen
	{
        /// <summary>
        /// Last child shown by ShowChildScreen; a request for the same id is ignored.
        /// </summary>
        private UiScreen mOverlayScreen;

		public GameManager _RefGameManager;

		public Text bowlerSpeed;
		public Text bowlerName;

		public GameObject _PreMatchInfo;

		public GameObject _LegendaryHud1;
		public GameObject _LegendaryHud2;
		public GameObject _LegendaryHud3;

		public GameObject _Resultwin;
		public GameObject _ResultLose;
		public GameObject _FTUE;

		/// <summary>
		/// Clone of _PreMatchInfo; whether it is active in the hierarchy decides if RUNNING shows
		/// the HUD.
		/// </summary>
		private GameObject mPreMatchInfo;
		/// <summary>
		/// HUD clone, public but hidden in the inspector; the fades and the IGameHUD lookup use it.
		/// </summary>
		[HideInInspector] public GameObject mHud;

		private IGameHUD mHUDUI;

		private GameObject mResultWin;
		private GameObject mResultLose;
		private GameObject mFTUE;

		/// <summary>
		/// Taken from the legendary gameplay instance on load; its ball and run fields feed every
		/// end-of-match figure below.
		/// </summary>
		private LegendaryModeMatchData mMatchData;

        /// <summary>
        /// Popups are kept so the result callbacks can lock, unlock and hide them later.
        /// </summary>
        private UiDialog refReviveByAd;
        private UiDialog refReviveByGem;
		/// <summary>
		/// Gem price of the current revive, set in OnReviveTriggered before the gem popup opens.
		/// </summary>
		private int GemCount;
        private UiDialog refNoInternetPopup;
        public void Init(GameManager aRef)
		{

		}
		protected override void Awake()
		{
			base.Awake();
            mID = UiScreenID.SCREEN_LEGEND_GAME;

			//disables this screen if the current game mode is not legend mode
			if(ProfileManager.Instance.GetCurrGameMode() != GameMode.LEGEND)
			{
				this.gameObject.SetActive(false);
				return;
			}
            // Reached only in legend mode: clears the stack and sets the escape stack count to 1.
            UiScreenManager.pInstance.ClearStack(false);
            UiScreenManager.pInstance.StackCountOnEscap (1);


			// Until the tutorial is finished, the tutorial clone is placed beside this screen
			// under the same parent and this screen is deactivated; the pre-match panel below is
			// still created.
			if(ProfileManager.Instance.IsLegendaryFtueCompleted() == false)
			{
				mFTUE = Instantiate (_FTUE, transform.parent) as GameObject;
				this.gameObject.SetActive(false);
			}
			mPreMatchInfo = Instantiate(_PreMatchInfo,transform) as GameObject;
		}
		public override bool DeActivateOnBack()
		{
			return false;
		}

		/// <summary>
		/// Callbacks exist only while the screen is enabled, so a screen deactivated for the
		/// tutorial gets no load, state or revive events until it is enabled again.
		/// </summary>
		void OnEnable()
		{
			GameManager.RegisterGameLoadSuccessCallBack(GameLoadSuccessfulEventReceiver);
			GameManager.RegisterGameManagerStateChangeCallBack(GameManagerStateChangeReceiver);

			GamePlayBase.RegisterRevivePopupTriggerCallback(OnReviveTriggered);
		}
		void OnDisable()
		{
			GameManager.UnRegisterGameLoadSuccessCallBack(GameLoadSuccessfulEventReceiver);
			GameManager.UnRegisterGameManagerStateChangeCallBack(GameManagerStateChangeReceiver);

			GamePlayBase.UnRegisterRevivePopupTriggerCallback(OnReviveTriggered);
		}

		void GameLoadSuccessfulEventReceiver()
		{

			_RefGamePlayAdapter = _RefGameManager.pGamePlayInstance as GamePlayBase;

			// Precondition: the gameplay instance must be GamePlayLegendaryMode; otherwise the as
			// cast gives null and this line throws.
			mMatchData = (_RefGamePlayAdapter as GamePlayLegendaryMode).pLegendaryMatchData;

			// Match ids start at 1 here; subtracting 1 indexes the static legendary table.
			int CurrMatchId = ProfileManager.Instance.GetCurrentMatchId();
			int year = StaticGameData.Instance.GetLegendaryMatchInfo(CurrMatchId - 1).GetMatchDateTimeObject().Year;
			mHud = Instantiate(_LegendaryHud1,transform) as GameObject;
			mResultWin = Instantiate(_Resultwin,transform) as GameObject;
			mResultLose = Instantiate(_ResultLose,transform) as GameObject;

			mHUDUI = mHud.GetComponent<IGameHUD>();

			// Passes the raw id 16 through the child lookup; if no child has that id, nothing is
			// shown.
			ShowChildScreen(16);
		}
        public  override void ShowChildScreen(int SCREEN_ID)
        {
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
		void GameManagerStateChangeReceiver(GameManagerStates aState)
		{
			if(aState == GameManagerStates.OVER)
			{
				SoundManager.Instance.StopSFXSound();
				VRManager.pVRManagerInstance.gvrRecticlePointer.SetActive(true);

				ScoreCard aCurrScorecard = _RefGameManager.pGamePlayInstance.pScoreCardData;

				// Example: _BallsPlayed 90, _BallsToPlay 30 and scorecard Ball 12 give 108; runs
				// follow the same shape, e.g. 150 + 40 - 10 = 180.
				int BallsPlayed = mMatchData._BallsPlayed + mMatchData._BallsToPlay - aCurrScorecard.pScore.Ball;
				int Runs = mMatchData._MatchStartScore + mMatchData._TargetScore - aCurrScorecard.pScore.Run;

				// Fours, sixes and runs come from the on-strike batsman only.
				int Fours = aCurrScorecard.pBattingLineup._BatsManOnStrike.Fours;
				int Sixes = aCurrScorecard.pBattingLineup._BatsManOnStrike.Sixs;
				int RunScored = aCurrScorecard.pBattingLineup._BatsManOnStrike.Run;
				bowlerSpeed.text = string.Empty;
				bowlerName.text = string.Empty;
			
				VRManager.pVRManagerInstance.charectorParent.gameObject.SetActive(false);
				if(VRManager.pVRManagerInstance.telreliaParentTransform)
					VRManager.pVRManagerInstance.telreliaParentTransform.gameObject.SetActive(false);
					// This line is outside the if above and runs on every game over.
					VRManager.pVRManagerInstance.telreliaTransform.gameObject.SetActive(false);
				// The camera mount keeps its height and moves to x 0, z -12.
				Vector3 rotate = VRManager.pVRManagerInstance.pCameraHandlerInstance.cameraMountObjectInside.transform.position;
				rotate = new Vector3(0f,rotate.y,-12f);
				VRManager.pVRManagerInstance.pCameraHandlerInstance.cameraMountObjectInside.transform.position = rotate ;
				// Only LOST counts as a loss; every other result shows the win child and records
				// true as the win flag.
				if(_RefGameManager.pGamePlayInstance.pResult == GameResult.LOST)
				{
					ShowChildScreen(UiScreenID.SCREEN_LEGEND_LOSE);

					ProfileManager.Instance.UpdateLegendaryModeProgression (
						ProfileManager.Instance.pUserData.pIndexOf_CurrentLegendaryModeSet,
						ProfileManager.Instance.pUserData.pIndexOf_CurrentLegendaryModeSetItem,
						false,
						0,
						Fours,	
						Sixes,
						0,
						0,
						RunScored,
						Runs,
						BallsPlayed
					);

					// Rewards are set on the lose clone after progression has been updated.
					UiLegendaryModeLose mLose = mResultLose.GetComponent<UiLegendaryModeLose>();
					mLose.SetLoseReward();
				}
				else
				{
					ShowChildScreen(UiScreenID.SCREEN_LEGEND_WIN);

					ProfileManager.Instance.UpdateLegendaryModeProgression (
						ProfileManager.Instance.pUserData.pIndexOf_CurrentLegendaryModeSet,
						ProfileManager.Instance.pUserData.pIndexOf_CurrentLegendaryModeSetItem,
						true,
						0,
						Fours,	
						Sixes,
						0,
						0,
						RunScored,
						Runs,
						BallsPlayed
					);

					UiLegendaryModeWin mWin = mResultWin.GetComponent<UiLegendaryModeWin>();
					mWin.SetWinReward();
				}
			}
			//Showing animation screen hud !
			if(aState == GameManagerStates.RUNNING)
			{
				// While the pre-match panel is still showing, the HUD fade is skipped.
				if(!mPreMatchInfo.activeInHierarchy)
				{
					ShowAnimationHUD ();
				}
				VRManager.pVRManagerInstance.vrHelpMessage.SetActive(false);
			}
		}

		public void OnReviveTriggered()
		{
			int CurrMatchId = ProfileManager.Instance.GetCurrentMatchId() - 1;
		
			// The revive count picks the first, second or third revive settings; counts other than
			// 0, 1 or 2 open nothing. Example: count 1 with _SecondReviveAd false, or with no
			// verified network, sets GemCount to _SecondReviveGem and opens the gem popup.
			if(ProfileManager.Instance.pUserData.pReviveCount == 0 )
			{
				// The ad popup needs both the match's ad flag and a verified network; anything
				// short of that falls back to gems.
				if(StaticGameData.Instance.GetLegendaryMatchInfo(CurrMatchId)._FirstReviveAd == true
					&& InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.NetVerified)
				{
	                CallAdRevivePopup();
                    
				}
				else
				{
					GemCount = StaticGameData.Instance.GetLegendaryMatchInfo(CurrMatchId)._FirstReviveGem;
					CallGemRevivePopup();
				}
			}
			else if(ProfileManager.Instance.pUserData.pReviveCount == 1)
			{
				if(StaticGameData.Instance.GetLegendaryMatchInfo(CurrMatchId)._SecondReviveAd == true
					&& InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.NetVerified)
				{
					CallAdRevivePopup();
				}
				else
				{
					GemCount = StaticGameData.Instance.GetLegendaryMatchInfo(CurrMatchId)._SecondReviveGem;
					CallGemRevivePopup();
				}
			}
			else if(ProfileManager.Instance.pUserData.pReviveCount == 2)
			{
				if(StaticGameData.Instance.GetLegendaryMatchInfo(CurrMatchId)._ThirdReviveAd == true
					&& InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.NetVerified)
				{
					CallAdRevivePopup();
				}
				else
				{
					GemCount = StaticGameData.Instance.GetLegendaryMatchInfo(CurrMatchId)._ThirdReviveGem;
					CallGemRevivePopup();
				}
			}
		}
        void OnApplicationPause(bool pause)
        {
            // On pause, re-enables the ad popup's buttons, undoing the lock set when one of them
            // was pressed.
            if (pause && refReviveByAd != null)
            {
                refReviveByAd._CanvasGroup.interactable = true;
            }
        }
        private void CallAdRevivePopup()
        {
            StartCoroutine(WaitCallAdRevivePopup());
        }
		void CallGemRevivePopup()
		{
			StartCoroutine(WaitCallGemRevivePopup());
		}
		IEnumerator WaitCallAdRevivePopup(){
            // Waits 1 s when a dialog is already open; otherwise it waits no time before the popup
            // is built.
            if(UiScreenManager.pInstance.GetDialog ()){
                yield return new WaitForSeconds(1f);    
            }else{
                yield return new WaitForSeconds(0f);               
            }
            SoundManager.Instance.StopCommentary();

			// Two-button popup whose result goes to ResultByAdRevivePopup.
			refReviveByAd = UiScreenManager.pInstance.ShowPopup("PfGenericPopup2Btn", ResultByAdRevivePopup,false,true);

			refReviveByAd._TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_OUT_POPUP_TITLE.ToString();
			refReviveByAd._TextBody.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_OUT_POPUP_INFO.ToString();
			refReviveByAd._TextButton[0].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_GIVE_UP.ToString();
			refReviveByAd._TextButton[1].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_WATCH_AD.ToString();
		}

		/// <summary>
		/// The gem path offers to give up or to revive for GemCount gems.
		/// </summary>
		IEnumerator WaitCallGemRevivePopup()
		{
            if(UiScreenManager.pInstance.GetDialog ()){
                yield return new WaitForSeconds(1f);    
            }else{
                yield return new WaitForSeconds(0f);               
            }
            SoundManager.Instance.StopCommentary();

			refReviveByGem = UiScreenManager.pInstance.ShowPopup("PfGenericPopup2Btn", ResultByGemRevivePopup,false,true);

			refReviveByGem._TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_OUT_POPUP_TITLE.ToString();
			refReviveByGem._TextBody.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_REVIVE_BUY_PRODUCT_INFO.ToString();
			refReviveByGem._TextButton[0].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_GIVE_UP.ToString();
			// The buy button shows the raw gem count instead of a localized term.
			refReviveByGem._TextButton[1].text = GemCount.ToString();
		}
		public void ShowAnimationHUD()
		{
			// Shows the HUD child first, then fades: 0.85 alpha, and after 2 s a 0.3 s tween to 1.
			ShowChildScreen(UiScreenID.SCREEN_LEGEND_HUD);

			mHud.GetComponent<CanvasGroup>().alpha = 0.85f;
			VRManager.pVRManagerInstance.gvrRecticlePointer.SetActive(true);

			LeanTween.alphaCanvas(mHud.GetComponent<CanvasGroup>(), 1.0f, 0.3f).setDelay(2f);
		}

#region OUT POPUP
		public void ResultByAdRevivePopup(int aResult)
		{
			// Buttons do not act at once: 3 and 4 lock the popup and register a handler that the
			// UI animation manager calls when its animation completes; the popup stays open until
			// that handler runs.
			if(aResult == -1){//back key pressed
				ShowToast.Instance.ShowToastOnUiThread(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_BACK_KEY_IS_NOT_WORK.ToString()));
			}else if(aResult == 3)//Give Up
			{
				refReviveByAd._CanvasGroup.interactable = false;
				UiAnimationManager.Instance.RegisterAnimationCompleteEvent(GiveUpRevivePopup);

				ScoreCard aCurrScorecard = _RefGameManager.pGamePlayInstance.pScoreCardData;
				int BallsPlayed = mMatchData._BallsPlayed + mMatchData._BallsToPlay - aCurrScorecard.pScore.Ball;
				int Runs = mMatchData._MatchStartScore + mMatchData._TargetScore - aCurrScorecard.pScore.Run;

			}else if(aResult == 4)//Watch Ad
			{
				refReviveByAd._CanvasGroup.interactable = false;
				UiAnimationManager.Instance.RegisterAnimationCompleteEvent(WatchAdUpRevivePopup);
			}
		}
		void GiveUpRevivePopup(GameObject g)
		{
			// Unregisters first so the handler runs once per press.
			UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
			refReviveByAd._CanvasGroup.interactable = true;
			_RefGamePlayAdapter.CancelRevive();			
            refReviveByAd.Hide();
		}
		void WatchAdUpRevivePopup(GameObject g)
		{
			UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
            // Pending verification counts as online here; any other status than these two leads to
            // the no-internet popup.
            if(InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.NetVerified || InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.PendingVerification)
            {
                // Ads are not served in this build: none is available, the ad fails.
                ShowToast.Instance.ShowToastOnUiThread(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_NO_ADS_AVAILABLE.ToString()));
                AdRewardFailed();
            }else{
                refReviveByAd._CanvasGroup.interactable = true;
                ShowNoInternetPopup();
			}
		}
#endregion OUT POPUP

#region REVIVE POPUP

		void ResultByGemRevivePopup(int aResult)
		{
			if(aResult == -1)
			{
				ShowToast.Instance.ShowToastOnUiThread(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_BACK_KEY_IS_NOT_WORK.ToString()));
			}
			else if(aResult == 3)//Give Up
			{
				// Same deferred pattern as the ad popup, but the popup's buttons are not locked.
				UiAnimationManager.Instance.RegisterAnimationCompleteEvent(GiveUpByGemRevivePopup);

				ScoreCard aCurrScorecard = _RefGameManager.pGamePlayInstance.pScoreCardData;
				int BallsPlayed = mMatchData._BallsPlayed + mMatchData._BallsToPlay - aCurrScorecard.pScore.Ball;
				int Runs = mMatchData._MatchStartScore + mMatchData._TargetScore - aCurrScorecard.pScore.Run;
			}
			else if(aResult == 4)//Revive
			{
				UiAnimationManager.Instance.RegisterAnimationCompleteEvent(ByGemRevivePopup);
			}

				
		}
		/// <summary>
		/// Pause and resume all audio through SoundManager.
		/// </summary>
		void PauseMusicSuperSonic()
		{
			SoundManager.Instance.PauseAllAudio();
		}
		void ResumeMusicSuperSonic()
		{
			SoundManager.Instance.ResumeAllAudio();
		}
		void GiveUpByGemRevivePopup(GameObject g)
		{
   			// The head mesh is shown again before the revive is cancelled.
   			VRManager.pVRManagerInstance.pCameraHandlerInstance.telreliaHeadMesh.SetActive(true);
			UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
			_RefGamePlayAdapter.CancelRevive();
			refReviveByGem.Hide();
		}
		public void ByGemRevivePopup(GameObject g)
		{
			UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
			// If the gems cannot be taken, the popup stays open and nothing else happens.
			if(ProfileManager.Instance.ConsumePremiumCurrency(GemCount, false, true)){
				_RefGamePlayAdapter.Revive();
				ScoreCard aCurrScorecard = _RefGameManager.pGamePlayInstance.pScoreCardData;
				int BallsPlayed = mMatchData._BallsPlayed + mMatchData._BallsToPlay - aCurrScorecard.pScore.Ball;
				int Runs = mMatchData._MatchStartScore + mMatchData._TargetScore - aCurrScorecard.pScore.Run;
				
				SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_AMBIENT, true, 1.0f);
				refReviveByGem.Hide();
			}else{
				
			}
		}
		void ResultNoGemPopup(int aResult)
		{

		}
		/// <summary>
		/// Only removes the animation-complete handler.
		/// </summary>
		void CloseNoGemPopup(GameObject g)
		{
			UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
		}
#endregion REVIVE POPUP
		//AD REWARD CALL BACK FUNCTION
		public void GiveAdsRewardToUser(string adNetworkNames)
		{
			// Revives at once; the crowd sound and hiding of the ad popup wait 0.5 s.
			Debug.Log("AD: " + adNetworkNames);
			_RefGamePlayAdapter.Revive();

			ScoreCard aCurrScorecard = _RefGameManager.pGamePlayInstance.pScoreCardData;
			int BallsPlayed = mMatchData._BallsPlayed + mMatchData._BallsToPlay - aCurrScorecard.pScore.Ball;
			int Runs = mMatchData._MatchStartScore + mMatchData._TargetScore - aCurrScorecard.pScore.Run;
			
            // Invoke finds PlaySoundAfterAd by its name string, so renaming that method breaks
            // this call without a compile error.
            Invoke("PlaySoundAfterAd",0.5f);
		}
		/// <summary>
		/// Unlocks the ad popup so the player can choose again.
		/// </summary>
		void AdRewardFailed(){
            refReviveByAd._CanvasGroup.interactable = true;
        }

		void PlaySoundAfterAd()
		{
			SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_AMBIENT, true, 1.0f);
			refReviveByAd.Hide();
		}
		void ShowNoInternetPopup(){
			// The popup fades to zero alpha over 2 s and is hidden after the same 2 s wait.
			refNoInternetPopup = UiScreenManager.pInstance.ShowPopup("PfNotInternetPopup", ResultNoInternetPopup,false,false);
			SoundManager.Instance.PlayUISound(SoundManager.UISOUND.INTERNET_ERROR,false ,1.0f);

			refNoInternetPopup._TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_NO_INTERNETPOPUP_TITLE.ToString();
			StartCoroutine(HideNoInternetPopup());
		}
		/// <summary>
		/// The result is ignored; the coroutine below closes the popup.
		/// </summary>
		void ResultNoInternetPopup(int aResult){

		}
		IEnumerator HideNoInternetPopup(){
			LeanTween.alphaCanvas(refNoInternetPopup._CanvasGroup, 0f,2f);            
			yield return new WaitForSeconds(2f);
			refNoInternetPopup.Hide();
		}
		/// <summary>
		/// Both need mHUDUI, which is only set by the load event.
		/// </summary>
		public void ShowHUD()
		{
			mHUDUI.HideUI(false);
		}
		public void HideHUD()
		{
			mHUDUI.HideUI(true);
		}
	}
}
