/*
 * Loss screen for a legendary match. Show re-shows the screen and SetInfo stops the commentary.
 * SetLoseReward fills in the result, credits the reputation points and reveals Continue and Retry,
 * which OnEnable hides. Continue returns to the Home scene. Retry either spends energy and
 * restarts the chase through ResumeGame, or opens the no-energy popup. That popup's watch-ad and
 * buy-with-premium-currency choices run only after the UI animation completes. Popup references
 * are kept in fields so that later callbacks can hide them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace ss

{
	public class UiLegendaryModeLose : UiOverlayScreen
	{
		public Text _TextTitle;
		public Text _TextInfo;
		public Text _TextScore;
		public Text _TextTargetScore;
		public GameObject _PanelMain;
		public Text _TextRP;
		public Text _LyouLost;
		public Text _TextBtnContinue;
		public Text _TextBtnRetry;
		public Button _BtnContinue;
		public Button _BtnRetry;

		private UiGame mRefUiGame;
		private bool mIsLaunched = false;
		private bool isZaprListenerAttached = false;
		private bool isSSListenerAttached = false;
		/// <summary>
		/// Energy spent per retry; GiveAdsRewardToUser grants one point, which covers exactly one
		/// retry at this value.
		/// </summary>
		private int  mEnergyNeed = 1;
		/// <summary>
		/// Price shown on the no-energy popup's second button and charged by ByGemNoEnergyPopup for
		/// a full energy refill.
		/// </summary>
		private int mPremiumCurrencyNeedToBuyFullEnergy = 3;
		/// <summary>
		/// Set when RetryButtonClickEvent opens the popup; the popup callbacks and
		/// HideOnRewardRecieved rely on it having been set.
		/// </summary>
		private NoEnergyPopup refNoEnergyPopup;
		private LegendaryModeMatchData mMatchData;
		private UiDialog refNoInternetPopup;
		private UiDialog refNoAdsPopupiOS;

		public UiLegendaryModeLose()
		{

		}

		protected override void Awake()
		{
			base.Awake();
			mID = UiScreenID.SCREEN_LEGEND_LOSE;
			mRefUiGame = base.GetComponentInParent<UiGame>();
		}

		public override void Show()
		{
			UiScreenManager.pInstance.StackCountOnEscap(1);
			Hide();
			base.Show();
			UiScreenManager.pInstance.StackCountOnEscap(2);
			SetInfo();
		}

		public override void OnBack()
		{
			base.OnBack();
			ShowToast.Instance.ShowToastOnUiThread(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_BACK_KEY_IS_NOT_WORK.ToString()));

		}

		void OnEnable()
		{
			// Each time the screen is enabled, both buttons start hidden until SetLoseReward or a
			// successful OnSyncCompleted shows them.
			_PanelMain.SetActive(true);
			_BtnContinue.gameObject.SetActive(false);
			_BtnRetry.gameObject.SetActive(false);
		}

		void OnDisable()
		{
		}

		private void SetInfo()
		{
			SoundManager.Instance.StopCommentary();
			mIsLaunched = true;
		}

		/// <summary>
		/// A retry is a new attempt: it costs its energy, or the no-energy popup offers a refill.
		/// </summary>
		public void RetryButtonClickEvent()
		{
			SoundManager.Instance.StopSFXSound();
			// When ConsumeEnergy returns false, the popup opens with ResultNoEnergyPopup as its
			// callback and the method returns without restarting.
			if (!ProfileManager.Instance.ConsumeEnergy(mEnergyNeed))
			{
				refNoEnergyPopup = UiScreenManager.pInstance.ShowPopup("PfNoEnergyPopup", ResultNoEnergyPopup, true, true) as NoEnergyPopup;
				refNoEnergyPopup._TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_NOENERGY_POPUP_TITLE.ToString();
				refNoEnergyPopup._TextBody.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_NOENERGY_POPUP_INFO.ToString();
				// Button 0 is the localized watch-ad choice; button 1 shows only the price number.
				refNoEnergyPopup._TextButton[0].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_WATCH_AD.ToString();
				refNoEnergyPopup._TextButton[1].text = mPremiumCurrencyNeedToBuyFullEnergy.ToString();
				return;
			}
			ResumeGame();
		}

		public void ContinueButtonClickEvent()
		{
			SoundManager.Instance.StopSFXSound();
			MainContoller.pInstance.SwitchScene("Home", LoadSceneMode.Single);
		}

		public void SetLoseReward()
		{
			// The RP shown here is the same pCurrentReultRP value credited below by
			// AddReputationPoint.
			_TextRP.text = ProfileManager.Instance.pUserData.pCurrentReultRP.ToString();
			ScoreCard scoreCard = mRefUiGame._RefGameManager.pGamePlayInstance.pScoreCardData;
			_TextScore.text = scoreCard.pBattingLineup._BatsManOnStrike.Run.ToString();
			// The target comes from static match data at index current match id minus one, the
			// same index UIPreMatchInfo uses.
			_TextTargetScore.text = StaticGameData.Instance.GetLegendaryMatchInfo(ProfileManager.Instance.GetCurrentMatchId() - 1)._TargetScore.ToString();
			_TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_LOSE_TITLE.ToString();
			_TextInfo.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_LOSE_INFO.ToString();
			_LyouLost.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_YOU_LOST.ToString();
			_TextBtnContinue.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_CONTINUE.ToString();
			// Invoke finds PlayMusic by name, so renaming that method silently drops the lose
			// sound; the sound plays one second after this call.
			Invoke("PlayMusic", 1.0f);
			ProfileManager.Instance.AddReputationPoint(ProfileManager.Instance.pUserData.pCurrentReultRP, null, true, "TAG_SYNC_POINT_PROFILE_SCORE_SYNC");
			_BtnContinue.gameObject.SetActive(true);
			_BtnRetry.gameObject.SetActive(true);
		}

		private void PlayMusic()
		{
			SoundManager.Instance.PlayUISound(SoundManager.UISOUND.LOSE, false, 1.0f);
		}

		private void OnSyncCompleted(bool aSuccess)
		{
			ScoreCard scoreCard = mRefUiGame._RefGameManager.pGamePlayInstance.pScoreCardData;
			int aSixes = (int) scoreCard.pBattingLineup._BatsManOnStrike.Fours;
			int aFours = (int) scoreCard.pBattingLineup._BatsManOnStrike.Sixs;
			int aBallsMissed = (int) scoreCard.pBattingLineup._BatsManOnStrike.BallMissed;
			int aPowerShots = (int) scoreCard.pBattingLineup._BatsManOnStrike.PowerShots;
			int aDownTheGrounds = (int) scoreCard.pBattingLineup._BatsManOnStrike.Run;

			// On a failed sync, the audio stops and the Home scene loads after a short delay
			// instead of offering the buttons.
			if(aSuccess)
			{
				_BtnContinue.gameObject.SetActive(true);
				_BtnRetry.gameObject.SetActive(true);

			}
			else
			{				
				SoundManager.Instance.StopAllAudio();
				StartCoroutine(LoadHomeScene());
			}
		}

		private void ResultNoEnergyPopup(int aResult)
		{
			// Close hides the popup at once. The other two choices lock the popup and defer their
			// work to a handler that runs when the UI animation completes. Any other result value
			// is ignored.
			if(aResult == (int)NoEnergyPopup.Result.ClosePopup)
			{
				refNoEnergyPopup.Hide();
			}
			else if(aResult == (int)NoEnergyPopup.Result.WatchAd)
			{
				refNoEnergyPopup._CanvasGroup.interactable = false;
				UiAnimationManager.Instance.RegisterAnimationCompleteEvent(WatchAdNoEnergyPopup);
			}
			else if(aResult == (int)NoEnergyPopup.Result.ByGems)
			{
				refNoEnergyPopup._CanvasGroup.interactable = false;
				UiAnimationManager.Instance.RegisterAnimationCompleteEvent(ByGemNoEnergyPopup);
			}
		}

		private void WatchAdNoEnergyPopup(GameObject g)
		{
			// Removes the animation-complete handler and unlocks the popup before checking the
			// connection.
			UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
			refNoEnergyPopup._CanvasGroup.interactable = true;

			// The no-internet notice appears only when the reachability status is neither verified
			// nor pending.
			if(InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.NetVerified
				       || InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.PendingVerification)
			{
			}
			else
			{
				ShowNoInternetPopup();
			}
		}

		#region SUPERSONIC_LISTNERS

		private void PauseMusicSuperSonic()
		{
			SoundManager.Instance.PauseAllAudio();
		}

		private void ResumeMusicSuperSonic()
		{
			SoundManager.Instance.ResumeAllAudio();
			SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_AMBIENT , true, 1.0f);
		}

		#endregion

		private void ByGemNoEnergyPopup(GameObject g)
		{
			UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
			refNoEnergyPopup._CanvasGroup.interactable = true;	
			// If the premium currency cannot be spent, the popup stays open. On success, energy is
			// topped up by GetMaxEnergy() and the popup closes, but the match does not restart
			// until Retry is pressed again.
			if(ProfileManager.Instance.ConsumePremiumCurrency(mPremiumCurrencyNeedToBuyFullEnergy, false))
			{
				ProfileManager.Instance.AddEnergy(ProfileManager.Instance.GetMaxEnergy(), false);
				refNoEnergyPopup.Hide();
			}
		}

		private void ResultNoGemPopup(int aResult)
		{
			if(aResult == (int)UiDialog.Result.ButtonYes)
			{
			}
			else if(aResult == (int)UiDialog.Result.ButtonNo)
			{
				// No registers CloseNoGemPopup, which only removes the animation-complete handler.
				UiAnimationManager.Instance.RegisterAnimationCompleteEvent(CloseNoGemPopup);
			}
		}

		private void CloseNoGemPopup(GameObject g)
		{
			UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
		}

		/// <summary>
		/// Restarts the chase; the loss was recorded when the match ended.
		/// </summary>
		private void ResumeGame()
		{
			SoundManager.Instance.StopAllAudio();

			// The pause flag is checked both before and after Restart, so the engine ends up
			// unpaused whatever state Restart leaves.
			if(mRefUiGame._RefGameManager.pCoreEngineRef.CEI_getPauseStatus())
			{
				mRefUiGame._RefGameManager.pCoreEngineRef.CEI_setPauseStatus(false);
			}
			mRefUiGame._RefGameManager.pGamePlayInstance.Restart();
			SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_AMBIENT , true, 1.0f);
			mRefUiGame._RefGameManager.pCoreEngineRef.GetCoreBowling()._DummyBall._DoOnceBowlerRun = true;

			if(mRefUiGame._RefGameManager.pCoreEngineRef.CEI_getPauseStatus())
			{
				mRefUiGame._RefGameManager.pCoreEngineRef.CEI_setPauseStatus(false);
			}

			VRManager.pVRManagerInstance.charectorParent.gameObject.SetActive(true);
			// telreliaParentTransform is optional and is only re-enabled when it is assigned.
			// telreliaTransform is always re-enabled.
			if(VRManager.pVRManagerInstance.telreliaParentTransform)
				VRManager.pVRManagerInstance.telreliaParentTransform.gameObject.SetActive(true);
			VRManager.pVRManagerInstance.telreliaTransform.gameObject.SetActive(true);
			if(VRManager.pVRManagerInstance.isHelmet)
				VRManager.pVRManagerInstance.pCameraHandlerInstance.telreliaHeadMesh.SetActive(false);
		}


		public void GiveAdsRewardToUser(string adNetworkName)
		{
			// One energy point matches mEnergyNeed. The popup hides half a second later through
			// Invoke by name, so HideOnRewardRecieved must keep that name.
			ProfileManager.Instance.AddEnergy(1);
			SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_AMBIENT , true, 1.0f);

			Invoke("HideOnRewardRecieved", 0.5f);
		}

		void HideOnRewardRecieved()
		{
			// Requires the no-energy popup to have been opened by RetryButtonClickEvent, which
			// sets refNoEnergyPopup.
			refNoEnergyPopup.Hide();
		}

		private void ShowNoInternetPopup()
		{
			refNoInternetPopup = UiScreenManager.pInstance.ShowPopup("PfNotInternetPopup", ResultNoInternetPopup, false, false);
			SoundManager.Instance.PlayUISound(SoundManager.UISOUND.INTERNET_ERROR);
			refNoInternetPopup._TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_NO_INTERNETPOPUP_TITLE.ToString();
			// The notice is not dismissed by the player; HideNoInternetPopup fades and hides it.
			StartCoroutine(HideNoInternetPopup());
		}

		private void ResultNoInternetPopup(int aResult)
		{

		}

		IEnumerator HideNoInternetPopup()
		{
			// The fade and the wait both last two seconds, so Hide runs as the canvas reaches zero
			// alpha.
			LeanTween.alphaCanvas(refNoInternetPopup._CanvasGroup, 0f, 2f);
			yield return new WaitForSeconds(2.0f);
			refNoInternetPopup.Hide();
		}

		private void ShowNoAdsPopupiOS()
		{
			// Same timed-notice pattern as ShowNoInternetPopup, but without the error sound.
			refNoAdsPopupiOS = UiScreenManager.pInstance.ShowPopup("PfNotAdsPopupiOS", ResultNoAdsPopupiOS, false, true);
			refNoAdsPopupiOS._TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_NO_ADS_AVAILABLE.ToString();
			StartCoroutine(HideNoAdsPopupiOS());
		}

		private void ResultNoAdsPopupiOS(int aResult)
		{

		}

		IEnumerator HideNoAdsPopupiOS()
		{
			LeanTween.alphaCanvas(refNoAdsPopupiOS._CanvasGroup, 0f, 2f);
			yield return new WaitForSeconds(2.0f);
			refNoAdsPopupiOS.Hide();
		}

		IEnumerator LoadHomeScene()
		{
			// Short delay before the scene switch; OnSyncCompleted has already stopped all audio.
			yield return new WaitForSeconds(0.2f);
			MainContoller.pInstance.SwitchScene("Home", LoadSceneMode.Single);
		}
	}
}
