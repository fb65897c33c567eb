/*
 * Pre-match screen for a legendary match. Show fills the labels from the current match's static
 * data and the live score card, resets the game engine and activates the batsman's helmet. The
 * Play button (OnPlay) raises the static onPlayEvent and arms mIsAllowedToStartMatch. The next
 * Update then removes the helmet, places the characters on the ground, starts the match and shows
 * the animation HUD. The cut-scene music starts in OnEnable and stops in OnDisable.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

namespace ss

{
	public class UIPreMatchInfo : UiOverlayScreen
	{
		public Text TextTeamName;
		public Text TextOppoTeamName;
		public Text TextStadiumName;
		public Text TextDate;
		public Text TextMatchInfo;
		public Text TextTargetScore;
		public Text TextCurrentScore;
        public Text _TextScoreTeamName;
		public Text _Lplay;
		public Text _LcurrentScore;
		public Text _Ltarget;
		public Text _Lvs;

		private UiGame mRefUiGame;
		private LegendaryModeMatchData mMatchData;
		/// <summary>
		/// Set by OnPlay and cleared by the next Update, so each armed press starts the match once.
		/// </summary>
		private bool mIsAllowedToStartMatch;
		/// <summary>
		/// Looked up by CutSccene; while it stays null, OnPlay never arms the match start.
		/// </summary>
		private CutSceneManager mCutSceneManager;

		public delegate void OnPlayDelegate();
		/// <summary>
		/// Static, so subscribers hear presses from any instance; OnPlay checks for null because
		/// raising an event with no subscribers would throw.
		/// </summary>
		public static event OnPlayDelegate onPlayEvent;

		public UIPreMatchInfo()
		{

		}

		protected override void Awake()
		{
			base.Awake();
			mID = UiScreenID.SCREEN_LEGEND_PREMATCH;
			mRefUiGame = base.GetComponentInParent<UiGame>();
			// Gives the camera handler a reference to this screen; VRManager's instance must
			// already exist when this Awake runs.
			VRManager.pVRManagerInstance.pCameraHandlerInstance.pUIpreMatchInfo = this;
		}

        void OnEnable()
        {
			SoundManager.Instance.PlayMusicSound(SoundManager.MUSIC.INGAME_CUTSCENE , true, 1.0f, SoundManager.AudioMixerGroupType.MIXER_MUSIC);
        }

        void OnDisable()
        {
			SoundManager.Instance.StopMusic();
        }

		public override void Show()
		{
			UiScreenManager.pInstance.StackCountOnEscap(2);
			VRManager.pVRManagerInstance._isGameStarted = true;
			base.Show();
			// Sound effects still playing are stopped before SetInfo fills the labels and resets
			// the engine.
			SoundManager.Instance.StopSFXSound();
			SetInfo();
		}

		public override void OnBack()
		{
			base.OnBack();
			ShowToast.Instance.ShowToastOnUiThread(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_BACK_KEY_IS_NOT_WORK.ToString()));
		}

		public override bool DeActivateOnBack()
		{
			return true;
		}

		private void SetInfo()
		{
			// The cast throws InvalidCastException unless the game-play adapter is a
			// GamePlayLegendaryMode, so this screen only works in legendary mode.
			mMatchData = ((GamePlayLegendaryMode)mRefUiGame._RefGamePlayAdapter).pLegendaryMatchData;
			// The current match id minus one is the index used by every GetLegendaryMatchInfo call
			// below: id 3 reads entry 2.
			int GetMatchVal = ProfileManager.Instance.GetCurrentMatchId() - 1;

			_Lvs.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_VS.ToString();
			_Lplay.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_PLAY.ToString();
			_LcurrentScore.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_CURRENT_SCORE.ToString();
			_Ltarget.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_TARGET.ToString();

			TeamDataContainer teamInfo = StaticGameData.Instance.GetTeamInfo(StaticGameData.Instance.GetLegendaryMatchInfo(GetMatchVal)._PlayerTeamId, GameMode.LEGEND);
			TeamDataContainer opponentTeamInfo = StaticGameData.Instance.GetTeamInfo(StaticGameData.Instance.GetLegendaryMatchInfo(GetMatchVal)._OpponentTeamId, GameMode.LEGEND);

			_TextScoreTeamName.gameObject.GetOrAddComponent<Localize>().Term = teamInfo._DisplayName;
			TextTeamName.gameObject.GetOrAddComponent<Localize>().Term =  teamInfo._DisplayName;
			TextOppoTeamName.gameObject.GetOrAddComponent<Localize>().Term = opponentTeamInfo._DisplayName;
			TextStadiumName.gameObject.GetOrAddComponent<Localize>().Term = StaticGameData.Instance.GetLegendaryMatchInfo(GetMatchVal)._StadiumNameDisplay;

			// Builds "day Mon,year" with the month abbreviation from ToString("MMM"), which
			// follows the current culture; there is no space after the comma.
			int aDate = mMatchData.GetMatchDateTimeObject().Day;
			string aMonth = mMatchData.GetMatchDateTimeObject().ToString("MMM");
			int aYear = mMatchData.GetMatchDateTimeObject().Year;

			System.Text.StringBuilder aSb = new System.Text.StringBuilder();
			aSb.Append(aDate);
			aSb.Append(" ");
			aSb.Append(aMonth);
			aSb.Append(",");
			aSb.Append(aYear);

			TextDate.text = aSb.ToString();
			TextMatchInfo.gameObject.GetOrAddComponent<Localize>().Term = StaticGameData.Instance.GetLegendaryMatchInfo(GetMatchVal)._Description;

			System.Text.StringBuilder aScoreBuilder = new System.Text.StringBuilder();
			// Runs still needed are the target minus the striker's runs, followed in brackets by
			// the balls left, computed as BallsPlayed + BallsToPlay minus balls already bowled.
			// For example, target 50, striker on 20, and 6 + 12 balls with 6 bowled gives
			// "30(12)".
			aScoreBuilder.Append (mMatchData._TargetScore - (int)mRefUiGame._RefGameManager.pGamePlayInstance.pScoreCardData.pBattingLineup._BatsManOnStrike.Run);
			aScoreBuilder.Append ("(");
			aScoreBuilder.Append (mMatchData._BallsPlayed + mMatchData._BallsToPlay - (int)mRefUiGame._RefGameManager.pGamePlayInstance.pScoreCardData.pScore.Ball);
			aScoreBuilder.Append (")");
			TextTargetScore.text = aScoreBuilder.ToString();

			System.Text.StringBuilder aScoreBuilder1 = new System.Text.StringBuilder();
			// The current score is team runs over wickets from pScore, such as "45/2". The target
			// line uses the striker's runs instead.
			aScoreBuilder1.Append ((int)mRefUiGame._RefGameManager.pGamePlayInstance.pScoreCardData.pScore.Run);
			aScoreBuilder1.Append ("/");
			aScoreBuilder1.Append ((int)mRefUiGame._RefGameManager.pGamePlayInstance.pScoreCardData.pScore.Wicket);

			TextCurrentScore.text = aScoreBuilder1.ToString();
			
			CutSccene();
		}

		protected override void Update()
		{
			base.Update();
			// Starting here rather than in OnPlay delays the match until the frame after Play.
			if(mIsAllowedToStartMatch)
			{
				DeActivateHelmet();
				mRefUiGame._RefGamePlayAdapter.SetAllCharcterPosOnGround();
				mRefUiGame._RefGameManager.StartMatch(false);
				mIsAllowedToStartMatch = false;
				mRefUiGame.ShowAnimationHUD();
			}
		}

		private void CutSccene()
		{
			if(mCutSceneManager == null)
            {
                // FindObjectOfType returns null when no CutSceneManager is loaded, so the search
                // repeats on each SetInfo until one is found.
                mCutSceneManager = FindObjectOfType<CutSceneManager>();
            }
            mRefUiGame._RefGameManager.pCoreEngineRef.ResetGame(true);
			ActivateHelmet();
		}

		private void SetUIText(GameObject aGameObject, string aKey)
		{
			// Works the same way as the GetOrAddComponent<Localize>() calls in SetInfo: it adds a
			// Localize component only when one is missing, then sets its term.
			if(aGameObject.GetComponent<Localize>() == null)
			{
				aGameObject.AddComponent<Localize>().Term = aKey;
			}
			else
			{
				aGameObject.GetComponent<Localize>().Term = aKey;
			}
		}

		public void OnPlay()
		{
			
			SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_AMBIENT , true, 1.0f);
			if(onPlayEvent != null)
			{
				onPlayEvent();
			}
			// Only a press while the start is unarmed does anything here, and nothing starts if no
			// CutSceneManager was found; the helmet is activated again before arming.
			if(!mIsAllowedToStartMatch && mCutSceneManager != null)
			{
				ActivateHelmet();
				mIsAllowedToStartMatch = true;
			}
		}

		public void ActivateHelmet()
		{
			// Left-handed loads skip the helmet; DeActivateHelmet checks the same flag, so the two
			// calls stay paired.
			if(!MainContoller.pInstance._LoadLefthanded)
			{
				mRefUiGame._RefGamePlayAdapter.GetCurrBatsmanGO().GetComponent<HeroCricketerCharacter>().ActivateHelmet();
			}
		}
		public void DeActivateHelmet()
		{
			if(!MainContoller.pInstance._LoadLefthanded)
			{
				mRefUiGame._RefGamePlayAdapter.GetCurrBatsmanGO().GetComponent<HeroCricketerCharacter>().DeactivateHelmet();
			}
		}
	}
}
