/*
 * Win screen for a legendary match. Show re-shows the screen, and SetInfo wires the RP toggle and
 * collapses the RP info panel. SetWinReward fills in the score and boundary counts, plays the win
 * sound after a second, shows the rewards stored in the profile and calls OnSyncCompleted(true).
 * That call saves the legendary progression and drops in a top bar that animates the XP, RP and
 * grind currency gained, then slides away. Continue returns to the Home scene.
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
	public class UiLegendaryModeWin : UiOverlayScreen
	{
		public Text _TextTitle;
		public Text _TextInfo;
		public Text _TextScore;
		public Text _TextRP;
		public Text _TextXP;
		public Text _TextGrindCurrency;
		public Text _TextPremiumCurrency;
		public Text _TextInfoRPTotal;
		public Text _TextInfo4s;
		public Text _TextInfo6s;
		public Text _TextInfo4sRP;
		public Text _TextInfo6sRP;
		public Text _LGameWinRP;
		public Text _LBonusRP;
		public Text _LShot6s;
		public Text _LShot4s;
		public Text _LYouEarned;
		public Toggle _ToggleRP;
		public Button _BtnContinue;
		public GameObject _RPInfo;
		private UiGame mRefUiGame;
		public UiTopBar _PfUiTopBar;
		public GameObject _ObjectImageRP;
		public GameObject _ObjectImageXP;
		public GameObject _ObjectImageGrindCurrency;
		private bool mIsLaunched = false;
		private UiTopBar mUiTopBar;

		public UiLegendaryModeWin()
		{

		}

		protected override void Awake()
		{
			base.Awake();
			mID = UiScreenID.SCREEN_LEGEND_WIN;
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

		private void SetInfo()
		{
			_ToggleRP.onValueChanged.AddListener((bool value) => { OnRpInfo(value);});
			// The RP info panel starts collapsed at scale zero each time the screen's info is set.
			AnimatinZoomIn();

			mIsLaunched = true;
		}

		public void OnEnable()
		{
			// Continue stays hidden from enable until SetWinReward reaches its end.
			_BtnContinue.gameObject.SetActive(false);
		}

		/// <summary>
		/// Continue is hidden first and re-enabled only after the progression has been saved with
		/// SaveLegendaryProgressionData(true) (OnSyncCompleted).
		/// </summary>
		public void SetWinReward()
		{
			_BtnContinue.gameObject.SetActive(false);
			int downTheGrounds = (int) mRefUiGame._RefGameManager.pGamePlayInstance.pScoreCardData.pScore.Run;

			ScoreCard t_data = mRefUiGame._RefGameManager.pGamePlayInstance.pScoreCardData;
			// Shows the striker's runs with balls faced in brackets: 42 runs off 30 balls gives
			// "42(30)".
			_TextScore.text = t_data.pBattingLineup._BatsManOnStrike.Run+"("+t_data.pBattingLineup._BatsManOnStrike.Ball+")";
			int aSixes = (int) t_data.pBattingLineup._BatsManOnStrike.Fours;
			int aFours = (int) t_data.pBattingLineup._BatsManOnStrike.Sixs;
			// The 4s row receives the striker's Fours count and the 6s row the Sixs count, each
			// prefixed with " =".
			_TextInfo4s.text = " =" + aSixes;
			_TextInfo6s.text = " =" + aFours;

			_TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_WIN_TITLE.ToString();
			_TextInfo.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_WIN_INFO.ToString();
			_LShot4s.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_HIT.ToString();
			_LShot6s.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_HIT.ToString();
			// Invoke finds PlaySound by name and calls it one second later.
			Invoke("PlaySound", 1.0f);

			// What the win gave, credited when the progression was updated; kept on this device, so
			// the sync has succeeded and the reward animation plays.
			_TextRP.text = ProfileManager.Instance.pUserData.pCurrentReultRP.ToString();
			_TextXP.text = ProfileManager.Instance.pUserData.pCurrentReultXP.ToString();
			_TextGrindCurrency.text = ProfileManager.Instance.pUserData.pCurrentReultGrindCurrency.ToString();
			// Called directly with true, so OnSyncCompleted's failure branch is not reached from
			// here.
			OnSyncCompleted(true);

			_BtnContinue.gameObject.SetActive(true);
		}

		private void OnSyncCompleted(bool aSuccess)
		{
			ScoreCard scoreCard = mRefUiGame._RefGameManager.pGamePlayInstance.pScoreCardData;
			int aSixes = (int) scoreCard.pBattingLineup._BatsManOnStrike.Fours;
			int aFours = (int) scoreCard.pBattingLineup._BatsManOnStrike.Sixs;
			int aBallsMissed = (int) scoreCard.pBattingLineup._BatsManOnStrike.BallMissed;
			int aPowerShots = (int) scoreCard.pBattingLineup._BatsManOnStrike.PowerShots;
			int aDownTheGrounds = (int) scoreCard.pBattingLineup._BatsManOnStrike.Run;

			if(aSuccess)
			{
				CreateTopBar();
				ProfileManager.Instance.SaveLegendaryProgressionData(true);

			}
			else
			{				
				SoundManager.Instance.StopAllAudio();
				StartCoroutine(LoadHomeScene());
			}
		}

		private void PlaySound()
		{
			SoundManager.Instance.PlayUISound(SoundManager.UISOUND.WIN, false, 1.0f);
		}

		public void OnContinue()
		{
			SoundManager.Instance.StopSFXSound();
			MainContoller.pInstance.SwitchScene("Home", LoadSceneMode.Single);
		}

		public void OnRpInfo(bool value)
		{
			// Toggle on scales the RP info panel up to 1 over 0.2 s; off scales it back to 0.
			if(value)
			{
				AnimatinZoomOut();
			}
			else
			{
				AnimatinZoomIn();
			}
		}

		void AnimatinZoomIn()
		{
			LeanTween.scale(_RPInfo, new Vector3(0, 0, 0), 0.2f);
		}

		void AnimatinZoomOut()
		{
			LeanTween.scale(_RPInfo, new Vector3(1, 1, 1), 0.2f);
		}

		private void ResultLevelUpPopup(int aResult)
		{
		}

		IEnumerator LoadHomeScene()
		{
			yield return new WaitForSeconds(0.2f);
			MainContoller.pInstance.SwitchScene("Home", LoadSceneMode.Single);
		}

		private void CreateTopBar()
		{
			// The bar is parented to this screen and kept inactive until its start position is
			// set.
			mUiTopBar = Instantiate(_PfUiTopBar, transform);
			mUiTopBar.gameObject.SetActive(false);
			mUiTopBar._IsScoreAnimationRunning = true;
			// A zero-duration tween lifts the bar 100 units. Its completion shows the bar and
			// slides it back down 100 over 0.2 s, because localPosition is read again after the
			// lift: y 0 goes to 100 and then back to 0.
			LeanTween.moveLocalY(mUiTopBar.gameObject, mUiTopBar.GetComponent<RectTransform>().localPosition.y + 100.0f, 0.0f)
				.setOnComplete (() => {
					mUiTopBar.gameObject.SetActive(true);
					LeanTween.moveLocalY(mUiTopBar.gameObject, mUiTopBar.GetComponent<RectTransform>().localPosition.y - 100.0f, 0.2f);
					int scoreRP = ProfileManager.Instance.pUserData.pCurrentReultRP;
					int scoreXP = ProfileManager.Instance.pUserData.pCurrentReultXP;
					int scorePM = ProfileManager.Instance.pUserData.pCurrentReultGrindCurrency;
					// Subscribed before the score animation starts; animationCompeleted removes
					// the subscription again.
					mUiTopBar._RefUiAnimation.UIAnimationCompleted += animationCompeleted;
					// The earned values are passed as XP, RP, then grind currency, followed by
					// four zeros and the icon objects in the same XP, RP, grind order.
					mUiTopBar._RefUiAnimation.StartAnimationScoreValue(scoreXP, scoreRP, scorePM, 0, 0, 0, 0, _ObjectImageXP, _ObjectImageRP, _ObjectImageGrindCurrency);
				});
		}

		private void animationCompeleted()
		{
			mUiTopBar._RefUiAnimation.UIAnimationCompleted -= animationCompeleted;
			// Reads the position after the slide-in, so it lifts the bar back up 100 units and
			// deactivates it once there; mUiTopBar keeps the instance.
			LeanTween.moveLocalY(mUiTopBar.gameObject, mUiTopBar.GetComponent<RectTransform>().localPosition.y + 100.0f, 0.2f)
				.setOnComplete (() => {
					mUiTopBar.gameObject.SetActive(false);
				});
		}

		private IEnumerator AnimationOver()
		{
			yield return new WaitForEndOfFrame();
		}
	}
}
