using System.Collections;
using System.Linq;
using UnityEngine;

namespace ss
{
	/// <summary>
	/// The event match's screen (screen 25): once the game has loaded it puts the HUD and the won, lost
	/// and tied screens under itself; at the end it credits the result to the event and shows the
	/// result's screen.
	/// </summary>
	public class UiEventGame : UiScreen
	{
		public GameManager _RefGameManager;
		public GameObject _PfHud;
		public GameObject _PfResultWin;
		public GameObject _PfResultLose;
		public GameObject _PfResultDraw;

		private UiEventModeHUD mHud;
		private UiEventModeResult[] mResults;

		/// <summary>
		/// Switched off outside event mode, as the other modes' match screens are.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			mID = UiScreenID.SCREEN_EVENT_GAME;
			if (ProfileManager.Instance.GetCurrGameMode() != GameMode.EVENT)
			{
				gameObject.SetActive(false);
				return;
			}
			UiScreenManager.pInstance.ClearStack(false);
			UiScreenManager.pInstance.StackCountOnEscap(1);
		}

		public override bool DeActivateOnBack()
		{
			return false;
		}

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
			mHud = Instantiate(_PfHud, transform).GetComponent<UiEventModeHUD>();
			mResults = new[] { _PfResultWin, _PfResultLose, _PfResultDraw }.Select(pf => Instantiate(pf, transform).GetComponent<UiEventModeResult>()).ToArray();
		}

		/// <summary>
		/// The match is over: its fours, sixes, wickets and runs go to the event's progression, nothing
		/// is left to resume, and the result's screen shows what it gave.
		/// </summary>
		void GameManagerStateChangeReceiver(GameManagerStates aState)
		{
			if (aState != GameManagerStates.OVER)
			{
				return;
			}
			SoundManager.Instance.StopSFXSound();
			ScoreCard lScoreCard = _RefGamePlayAdapter.pScoreCardData;
			int lFours = 0;
			int lSixes = 0;
			foreach (BatsMan lBatsMan in lScoreCard.pBattingLineup._ListBatsMan)
			{
				lFours += lBatsMan.Fours;
				lSixes += lBatsMan.Sixs;
			}
			EventModeMatchData lMatch = (EventModeMatchData)ProfileManager.Instance.GetCurrPlayingMatchData();
			int lTrophies = ProfileManager.Instance.UpdateEventModeProgression(lMatch._EventId, _RefGamePlayAdapter.pResult, lFours, lSixes,
				(int)lScoreCard.pScore.Wicket, (int)lScoreCard.pScore.Run);
			_RefGamePlayAdapter.DeleteSavedMatch();
			PlayerPrefsPlus.DeleteKey(EventModeMatchData.KEY_SAVED_MATCH);

			mHud.gameObject.SetActive(false);
			UiEventModeResult lResult = mResults.First(r => r._Result == _RefGamePlayAdapter.pResult);
			lResult.Show();
			lResult.SetInfo(lTrophies);
		}

		/// <summary>
		/// As in quick play, the revive is given at once; the rule state counts it.
		/// </summary>
		void OnReviveTriggered()
		{
			StartCoroutine(Revive());
		}

		IEnumerator Revive()
		{
			// The rule state that offers it becomes the current state once its entry is over.
			yield return null;
			_RefGamePlayAdapter.Revive();
		}

		public void ShowHUD()
		{
			mHud._MainPanel.SetActive(true);
		}

		public void HideHUD()
		{
			mHud._MainPanel.SetActive(false);
		}
	}
}
