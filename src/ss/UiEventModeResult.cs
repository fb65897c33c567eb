using I2.Loc;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace ss
{
	/// <summary>
	/// An event match's result screen: won (screen 22), lost (23) or tied (24), by its _Result. It
	/// shows the trophies the match changed, the event's trophies now and the match reward credited.
	/// </summary>
	public class UiEventModeResult : UiOverlayScreen
	{
		public GameResult _Result;
		public Text _TextTitle;
		public Text _TextInfo;
		public Text _TextTrophy;
		public Text _TextEventTrophy;
		public Text _TextXP;
		public Text _TextGrindCurrency;
		public Text _TextPremiumCurrency;

		protected override void Awake()
		{
			base.Awake();
			mID = _Result == GameResult.WON ? UiScreenID.SCREEN_EVENT_WIN : _Result == GameResult.TIE ? UiScreenID.SCREEN_EVENT_DRAW : UiScreenID.SCREEN_EVENT_LOSE;
		}

		public void SetInfo(int aTrophies)
		{
			_TextTitle.gameObject.GetOrAddComponent<Localize>().Term = (_Result == GameResult.WON ? LocalizationKey.KEY_WIN_TITLE
				: _Result == GameResult.TIE ? LocalizationKey.KEY_DRAW_TXT : LocalizationKey.KEY_LOSE_TITLE).ToString();
			_TextInfo.gameObject.GetOrAddComponent<Localize>().Term = (_Result == GameResult.WON ? LocalizationKey.KEY_WON_MESSAGE
				: _Result == GameResult.TIE ? LocalizationKey.KEY_DRAW_MESSAGE : LocalizationKey.KEY_LOSE_MESSAGE).ToString();
			_TextTrophy.text = (aTrophies > 0 ? "+" : string.Empty) + aTrophies;
			UserProfileDataContainer.EventProgressionData lProgression = new UserProfileDataContainer.EventProgressionData();
			ProfileManager.Instance.GetParticipatedEventInfo(StaticGameData.Instance.pEventSpecificFTUE._FTUE_EventId, ref lProgression);
			_TextEventTrophy.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_EVENT_TROPHY.ToString()) + " " + lProgression._TrophyCnt;
			_TextXP.text = ProfileManager.Instance.pUserData.pCurrentReultXP.ToString();
			_TextGrindCurrency.text = ProfileManager.Instance.pUserData.pCurrentReultGrindCurrency.ToString();
			_TextPremiumCurrency.text = ProfileManager.Instance.pUserData.pCurrentReultPremiumCurrency.ToString();
		}

		/// <summary>
		/// Home opens on the events or the standing (UiHome.SetStartScreen's event case).
		/// </summary>
		public void OnContinue()
		{
			SoundManager.Instance.StopSFXSound();
			MainContoller.pInstance.SwitchScene("Home", LoadSceneMode.Single);
		}
	}
}
