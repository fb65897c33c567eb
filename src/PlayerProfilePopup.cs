/*
 * Fills a player profile dialog when it starts, using data from ProfileManager, StaticGameData,
 * PlayerPrefsPlus and VRManager. Start localizes the labels and shows the name, UID, level
 * progress, legend and event stats, the last match runs and the offline trophy state. Three tab
 * handlers each show one of the legend, event and offline panels, hide the other two and recolour
 * all three tab buttons. Start calls the legend handler first, so the legend tab is selected when
 * the dialog opens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Text;

/// <summary>
/// Player profile popup.
/// </summary>
public class PlayerProfilePopup : ss.UiDialog {

	#region Variables

	// Public Variables
	public Text _TextPlayerName;

    public Text _TextPlayerId;

    public Image _ImageLevelIcon;

	public Text _TextLevelNum;

	public Text _TextLevelName;

	public Text _TextXP;

    public Image _ImageNextLevelIcon;

    public Text _TextNextLevelNum;

    public Text _TextNextLevelName;

    public Image _ImageLevelBar;

    public Text _TextNextLevelXP;

    public Text _TextLegendMatchWon;

    public Text _TextRP;

    public Text _TextLegend4s;

    public Text _TextLegend6s;

    public Text _TextLegendRunScored;

    public Text _TextEventMatchWon;

    public Text _TextEventTrophy;

    public Text _TextEvent4s;

    public Text _TextEvent6s;

    public Text _TextEventRunScored;

    public Text _TextEventParticipate;

    public Text _TextCricketerOwned;

    public Text _TextHighestRank;

	public Text _LCarreerState;

    public Text _LlegendMatchWon;

    public Text _LRP;

    public Text _Llegend4s;

    public Text _Llegend6s;

    public Text _LlegendRunScored;

    public Text _LEventMatchWon;

	public Text _LEventTrophy;

    public Text _LEvent4s;

    public Text _LEvent6s;

    public Text _LEventRunScored;

    public Text _LEventParticipate;

    public Text _LCricketerOwned;

    public Text _LHighestRank;

	// Level icon sprites
	public Sprite _LevelIconRookie;

	public Sprite _LevelIconSeasoned;

	public Sprite _LevelIconProfessional;

	public Sprite _LevelIconChampion;

	public Sprite _LevelIconMaster;

	public Sprite _LevelIconLegend;

	public Sprite _LevelIconGodLike;

	// Mode Panel
	public GameObject _LegendModePanel;

    public GameObject _EventModePanel;

    public GameObject _OffLineModePanel;

    public Text _TextLegendMode;

    public Text _TextEventMode;

    public Text _TextOfflineMode;

    public Image _ImageLegendMode;

    public Image _ImageEventMode;

    public Image _ImageOfflineMode;

    /// <summary>
    /// The tab colours come in pairs: the selected or unselected button image colour, and the
    /// matching label colour. Components are divided by 255 into Unity's 0–1 range, so 73/255 is
    /// about 0.286.
    /// </summary>
    public Color _ColorSelectedButton = new Color(73f / 255f, 108f / 255f, 190f / 255f, 1f);

    public Color _ColorSelectedText = Color.white;

    public Color _ColorNotSelectedButton = new Color(25f / 255f, 40f / 255f, 90f / 255f, 1f);

    public Color _ColorNotSelectedText = new Color(0.6f, 0.6f, 0.6f, 1f);


	// Level progress bar
	public GameObject _CurrentLevelBar;

    public GameObject _Arrow;

    public GameObject _NextLevelBar;

    public Sprite _TrophyWinner;

    public Sprite _TrophyDefault;

    public Image _TrophyImg;

    public Text _UnlockText;

    public Text _ConditionText;

    public Text _WinnerText;

    public Text _CPLText;

	[Header ("Events Run Details")]
	public List <Text> MatchRuns;

    #endregion

    #region Unity LifeCycle

    /// <summary>
    /// base.Start runs first. OnLegend then sets the default tab before any labels or stats are
    /// written.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        OnLegend();
        _TextTitle.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_PLAYERPROFILE_POPUP_TITLE.ToString());
        _LCarreerState.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_CAREER_STATS.ToString());
        _TextLegendMode.text= I2Utility.Instance.GetTermValue(LocalizationKey.KEY_LEGEND_TAB.ToString());
        _TextEventMode.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_EVENT_TAB.ToString());
        _TextOfflineMode.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_PREMIER_LEAGUE.ToString());

        _LlegendMatchWon.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_MATCHWON.ToString());
        _LRP.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_TOTAL_RP_EARNED.ToString());
        _Llegend4s.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_4SHIT_TITLE.ToString());
        _Llegend6s.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_6SHIT_TITLE.ToString());
        _LlegendRunScored.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_TOTAL_RUN_SCORED.ToString());

        _LEventMatchWon.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_MATCHWON.ToString());
        _LEventTrophy.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_EVENT_TROPHY.ToString());
        _LEvent4s.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_4SHIT_TITLE.ToString());
        _LEvent6s.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_6SHIT_TITLE.ToString());
        _LEventRunScored.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_TOTAL_RUN_SCORED.ToString());
        _LEventParticipate.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_EVENT_PARTICIPATED_SCORED.ToString());

        _LCricketerOwned.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_CRICKETER_OWNED.ToString());
        _LHighestRank.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_HIGHEST_RANK.ToString());

        // Level progress is worked out from the current level and total XP; see SetLevelInfo.
        SetLevelInfo();
        // Player name
        _TextPlayerName.text = ProfileManager.Instance.GetUserName();

       
		// Builds "(UID: <id>)" from the stored UDID. If no UDID is stored, it shows "(UID: )".
		StringBuilder lUserId = new StringBuilder();
		lUserId.Append("(UID: ");
		lUserId.Append(PlayerPrefsPlus.GetString("UDID", string.Empty));
		lUserId.Append(")");
		_TextPlayerId.text = lUserId.ToString();

        // Calculate Stats
        _TextLegendMatchWon.text = ProfileManager.Instance.pMatchesWon.ToString();
        _TextLegendRunScored.text = ProfileManager.Instance.pTotalScore.ToString();

        _TextLegend4s.text = ProfileManager.Instance.pTotal_4S.ToString();

        _TextLegend6s.text = ProfileManager.Instance.pTotal_6S.ToString();

        // Shows owned cards over the number of entries in the event-mode card dictionary, for
        // example "12/40".
        _TextCricketerOwned.text = ProfileManager.Instance.GetOwnedCricketerCards().Length + "/" + ProfileManager.Instance.pEventModeCricketerCardDict.Count;

        // Event stats: the events entered (the one the game knows), its trophies and rank as kept, and
        // the event matches' wins, fours, sixes and runs.
        UserProfileDataContainer.EventProgressionData lEventProgression = new UserProfileDataContainer.EventProgressionData();
        // The event lookup fills lEventProgression by ref and returns whether that event was
        // entered. The participated count can only be 1 or 0.
        bool lIsEventEntered = ProfileManager.Instance.GetParticipatedEventInfo(StaticGameData.Instance.pEventSpecificFTUE._FTUE_EventId, ref lEventProgression);
        _TextEventParticipate.text = (lIsEventEntered ? 1 : 0).ToString();
        _TextEventTrophy.text = lEventProgression._TrophyCnt.ToString();
        _TextHighestRank.text = lEventProgression._Rank.ToString();
        // Event match totals come from PlayerPrefsPlus keys and fall back to 0 when a key is not
        // set.
        _TextEventMatchWon.text = PlayerPrefsPlus.GetInt("KEY_EVENT_TOTAL_MATCH_WON", 0).ToString();
        _TextEvent4s.text = PlayerPrefsPlus.GetInt("KEY_EVENT_TOTAL_4S", 0).ToString();
        _TextEvent6s.text = PlayerPrefsPlus.GetInt("KEY_EVENT_TOTAL_6S", 0).ToString();
        _TextEventRunScored.text = PlayerPrefsPlus.GetInt("KEY_EVENT_TOTAL_SCORE", 0).ToString();


		// The runs string uses '*' as a separator, and empty entries are dropped, so "12*45*"
		// gives ["12","45"]. It is parsed only when it is longer than one character. Otherwise the
		// VRManager list keeps whatever it already holds.
		if(ProfileManager.Instance.pPlayedMatchesRunsList .Length > 1)
		{
			VRManager.pVRManagerInstance.MatchRunsList = (ProfileManager.Instance.pPlayedMatchesRunsList.Split(new char[] { '*' },System.StringSplitOptions.RemoveEmptyEntries)).ToList<string>();
		}

		// Trims the shared VRManager list in place so that only the last three runs remain. With
		// five entries, RemoveRange(0, 2) leaves entries 3 to 5.
		if(VRManager.pVRManagerInstance.MatchRunsList.Count >3)
		{
			VRManager.pVRManagerInstance.MatchRunsList.RemoveRange(0,VRManager.pVRManagerInstance.MatchRunsList.Count -3);
		}

		for(int i =0;i < VRManager.pVRManagerInstance.MatchRunsList.Count;i ++)
		{
			MatchRuns [i].text = VRManager.pVRManagerInstance.MatchRunsList [i].ToString();
		}

        SetOfflineTrophy();
    }

    /// <summary>
    /// Trophy earned: shows the winner and league labels, hides the unlock texts, and uses the
    /// winner sprite at full white. Not earned: shows the unlock label and condition, and tints the
    /// default sprite with the unlock text's colour.
    /// </summary>
    private void SetOfflineTrophy()
    {
        if (OfflineModeProfileData.Instance.GetOfflineTrophyStatus())
        {
            _WinnerText.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_WINNER.ToString());
            _CPLText.text= I2Utility.Instance.GetTermValue(LocalizationKey.KEY_PREMIER_LEAGUE.ToString());
            _UnlockText.gameObject.SetActive(false);
            _ConditionText.gameObject.SetActive(false);
            _WinnerText.gameObject.SetActive(true);
            _CPLText.gameObject.SetActive(true);
            _TrophyImg.sprite = _TrophyWinner;
            _TrophyImg.color = Color.white;
        }
        else
        {
            _UnlockText.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_UNLOCK.ToString());
            _ConditionText.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_OFFLINE_UNLOCK_CONDITION.ToString());
            _UnlockText.gameObject.SetActive(true);
        _ConditionText.gameObject.SetActive(true);
            _WinnerText.gameObject.SetActive(false);
            _CPLText.gameObject.SetActive(false);
            _TrophyImg.sprite = _TrophyDefault;
            _TrophyImg.color = _UnlockText.color;
        }
    }

    #endregion

    #region Methods

    // Get Level bar
    private float GetLevelBar(float aCurrentLevelXP, float aNextLevelXP)
    {
        // Fraction of the current level completed, used as the bar's fill amount; 150 of 600 gives
        // 0.25.
        return (aCurrentLevelXP / aNextLevelXP);
    }

    // Set level info
    private void SetLevelInfo()
    {
        // The XP needed for the current level is the value stored at index lLevel - 1. Progress is
        // total XP minus that threshold, and the span is the next entry's requirement minus the
        // same threshold. At the last level the span equals the progress, so the bar is full and 0
        // XP remains. Example: level 3 needs 1000, level 4 needs 1600, total 1300. That gives
        // 300/600, fill 0.5, and "300 XP" to go.
        int lLevel = ProfileManager.Instance.GetCurrLevel();
        int lLevelXP = StaticGameData.Instance.GetLevelUpInfo(lLevel - 1).pUserXPRequired;
        int lCurrentLevelXP = ProfileManager.Instance.GetCurrXp() - lLevelXP;
        int lNextLevelXP = lLevel < StaticGameData.Instance.GetLevelUpInfoCount() ? StaticGameData.Instance.GetLevelUpInfo(lLevel).pUserXPRequired - lLevelXP : lCurrentLevelXP;

         _ImageLevelBar.fillAmount = GetLevelBar(lCurrentLevelXP, lNextLevelXP);

        // Shown as progress over span, for example "300/600".
        StringBuilder lXpStr = new StringBuilder();
        lXpStr.Append(lCurrentLevelXP);
        lXpStr.Append("/");
        lXpStr.Append(lNextLevelXP);
        _TextXP.text = lXpStr.ToString();

        StringBuilder lNextLevelXPStr = new StringBuilder();
        lNextLevelXPStr.Append(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_NEXT_LEVEL_IN.ToString()));
        lNextLevelXPStr.Append(" ");
        lNextLevelXPStr.Append((lNextLevelXP - lCurrentLevelXP));
        lNextLevelXPStr.Append(" XP");
        _TextNextLevelXP.text = lNextLevelXPStr.ToString();
    }

    // Set level icon
    private void SetLevelIcon(Image aImageIcon,int aLevel)
    {
        // Picks the sprite that matches the icon enum of the level info at aLevel. Any value not
        // listed leaves the image's current sprite unchanged.
        switch (StaticGameData.Instance.GetLevelUpInfo(aLevel).pLevelIcon)
        {
                case LevelIconName.ROOKIE:
            aImageIcon.sprite = _LevelIconRookie;
                    break;

                case LevelIconName.SEASONED:
            aImageIcon.sprite = _LevelIconSeasoned;
                    break;

                case LevelIconName.PROFESSIONAL:
            aImageIcon.sprite = _LevelIconProfessional;
                    break;

                case LevelIconName.CHAMPION:
            aImageIcon.sprite = _LevelIconChampion;
                    break;

                case LevelIconName.MASTER:
            aImageIcon.sprite = _LevelIconMaster;
                    break;

                case LevelIconName.LEGEND:
            aImageIcon.sprite = _LevelIconLegend;
                    break;

                case LevelIconName.GODLIKE:
            aImageIcon.sprite = _LevelIconGodLike;
                    break;

                default:
                    break;
                }
    }

	// Legend mode
	public void OnLegend()
	{
		// Legend tab: only its panel is active, and its button and label take the selected
		// colours.
		_LegendModePanel.SetActive(true);
		_EventModePanel.SetActive(false);
        _OffLineModePanel.SetActive(false);
        _ImageLegendMode.color = _ColorSelectedButton;
        _TextLegendMode.color = _ColorSelectedText;
        _ImageEventMode.color = _ColorNotSelectedButton;
        _TextEventMode.color = _ColorNotSelectedText;
        _ImageOfflineMode.color = _ColorNotSelectedButton;
        _TextOfflineMode.color = _ColorNotSelectedText;
    }

	// Event mode
	public void OnEvent()
	{
		// Event tab: same pattern as OnLegend, with the event panel and button selected.
		_LegendModePanel.SetActive(false);
		_EventModePanel.SetActive(true);
        _OffLineModePanel.SetActive(false);
        _ImageEventMode.color = _ColorSelectedButton;
        _TextEventMode.color = _ColorSelectedText;
        _ImageLegendMode.color = _ColorNotSelectedButton;
        _TextLegendMode.color = _ColorNotSelectedText;
        _ImageOfflineMode.color = _ColorNotSelectedButton;
        _TextOfflineMode.color = _ColorNotSelectedText;
    }

    /// <summary>
    /// Offline tab: only the offline panel is active, and its button is highlighted.
    /// </summary>
    public void OnClickOffLineMode()
    {
        _LegendModePanel.SetActive(false);
        _EventModePanel.SetActive(false);
        _OffLineModePanel.SetActive(true);
        _ImageLegendMode.color = _ColorNotSelectedButton;
        _TextLegendMode.color = _ColorNotSelectedText;
        _ImageEventMode.color = _ColorNotSelectedButton;
        _TextEventMode.color = _ColorNotSelectedText;
        _ImageOfflineMode.color = _ColorSelectedButton;
        _TextOfflineMode.color = _ColorSelectedText;
    }

    #endregion

}
