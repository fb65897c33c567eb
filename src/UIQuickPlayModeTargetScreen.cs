/*
 * Pre-match screen that shows both teams with flags, the target, the required run rate and the
 * time of day, then switches to the "ballphysics" scene after three seconds. Show may arrive
 * before Start; it then only activates the object, and Start calls Show again to do the full
 * setup. That setup sets the game mode to QuickPlay and picks the match data: a stored season-mode
 * match index means the data already set is kept, otherwise quick play data is loaded. Team
 * widgets and texts are then built from that data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ss;
using UnityEngine;
using UnityEngine.UI;

public class UIQuickPlayModeTargetScreen : UiOverlayScreen
{
    public UIQuickPlayModeTeamSelection uiTeamSelection;
    public Image myTeamImage;
    public Image oppTeamImage;

    public Text _timeOfDay;
    public Text _myTeam;
    public Text _oppTeam;

    public Text _TargetHeader;
    public Text _StadiumName;
    public Text _StadiumDiscription;
    public Text _Target;
    public Text _RequiredRunRate;
    public Text _Continue;
    public Image _StadiumImg;

    public QuickPlayModeTeam _SeasonModeTeam;
    public RectTransform _MyTeamPos;
    public RectTransform _OppTeamPos;
    public Text _YourTeamTitleTextPanel;
    public Text _OpponentTeamTitleTextPanel;

    private MatchDataBase mMatchDataBase;
    bool mIsShowCalled;
    bool mIsStartCalled;
    bool mMatchStarted=false;

    private string mMyTeamName=string.Empty;
    private string mOppTeamName=string.Empty;

    protected override void Awake()
    {
        base.Awake();
        mID = 52;
    }

    /// <summary>
    /// mIsStartCalled is set before Show so that Show takes the full path rather than only
    /// activating the object.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        SetConstantText();
        mIsStartCalled = true;
        Show();
        _YourTeamTitleTextPanel.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_YOUR_TEAM_TITLE.ToString());
        _OpponentTeamTitleTextPanel.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_OPPONENT_TEAM_TITLE.ToString());
    }

    public override void Show()
    {
        mIsShowCalled = true;
        // Before Start the screen is switched on; its Start then replays Show.
        if (!mIsStartCalled)
        {
            // Activating the object lets Unity run Start, which sets the flag and calls Show
            // again.
            gameObject.SetActive(true);
        }
        else
        {
            Hide();
            base.Show();
            ProfileManager.Instance.SetCurrGameMode(GameMode.QuickPlay);
            // A fixture of the season (its index is stored) plays the match data the fixture screen
            // set; quick play plays the last team selection.
            if (OfflineModeProfileData.Instance.GetCurrentPlayingMatchIndex(OfflineModeProfileData.ProfileDataFor.eForSeasonMode) < 0)
            {
                ProfileManager.Instance.SetCurrPlayingMatchData(StaticGameData.Instance.GetQuickPlayModeMatchData());
            }
            // The data is read back from ProfileManager, whichever branch set it.
            // CreateTeamPrefabs and SetTarget both read mMatchDataBase, so this must come before
            // them.
            mMatchDataBase = ProfileManager.Instance.GetCurrPlayingMatchData();

            CreateTeamPrefabs();
            SetTarget();
            // The coroutine is started by name, which is what lets LoadScene stop it by name.
            StartCoroutine("LoadScene");
        }
    }

    private void SetMatchData()
    {
        mMatchDataBase._BallsToPlay = 54;
        mMatchDataBase._IsNewMatch = true;
        mMatchDataBase._OpponentTeamId = 1;
        mMatchDataBase._PlayerTeamId = 2;
        mMatchDataBase._StadiumSceneName = "Wankhede_stadium";
        mMatchDataBase._TargetScore = 50;
        mMatchDataBase._OpponentWicketLost = 0;
    }

    /// <summary>
    /// The back key shows a toast instead of closing; LoadScene calls base.OnBack to close the
    /// screen after the scene switch.
    /// </summary>
    public override void OnBack()
    {
        ShowToast.Instance.ShowToastOnUiThread(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_BACK_KEY_IS_NOT_WORK.ToString()));
    }

    /// <summary>
    /// Each call adds a new team widget under each position. Anchors from (0,0) to (1,1) stretch it
    /// over its parent. A team whose info is null gets no widget.
    /// </summary>
    private void CreateTeamPrefabs()
    {
        Debug.LogError(mMatchDataBase._PlayerTeamId);
        TeamDataContainer teamData = StaticGameData.Instance.GetTeamInfo(mMatchDataBase._PlayerTeamId, GameMode.QuickPlay);
        if (teamData != null)
        {
            QuickPlayModeTeam currTeam = Instantiate(_SeasonModeTeam, _MyTeamPos).GetComponent<QuickPlayModeTeam>();
            currTeam.SetTeamData(teamData);
            currTeam.GetComponent<RectTransform>().anchorMax = new Vector2(1f, 1f);
            currTeam.GetComponent<RectTransform>().anchorMin = new Vector2(0f, 0f);
        }

        TeamDataContainer teamDataOpp = StaticGameData.Instance.GetTeamInfo(mMatchDataBase._OpponentTeamId,GameMode.QuickPlay);
        if (teamDataOpp != null)
        {
            QuickPlayModeTeam currTeam = Instantiate(_SeasonModeTeam, _OppTeamPos).GetComponent<QuickPlayModeTeam>();
            currTeam.SetTeamData(teamDataOpp);
            currTeam.GetComponent<RectTransform>().anchorMax = new Vector2(1f, 1f);
            currTeam.GetComponent<RectTransform>().anchorMin = new Vector2(0f, 0f);
        }


    }

    /// <summary>
    /// Required run rate = target / balls × 6, rounded to two places. Target 50 over 54 balls gives
    /// 5.5555… → 5.56. Overs use integer division: 54/6 = 9, and 56 balls also give 9. A
    /// _BallsToPlay of 0 makes the integer overs division throw.
    /// </summary>
    private void SetTarget()
    {
        int targetScore = mMatchDataBase._TargetScore;
        double reqRunRate =  System.Math.Round((float)targetScore / mMatchDataBase._BallsToPlay * 6f,2);

        int overs = mMatchDataBase._BallsToPlay/6;

        _Target.text = string.Format(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_IPL_TARGET_SCORE.ToString()), targetScore,overs);
        _RequiredRunRate.text = string.Format(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_IPL_REQUIRED_RUN_RATE.ToString()), reqRunRate);
        if(mMatchDataBase._IsNightMode)
        {
            _timeOfDay.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_MATCH_TIME_NIGHT.ToString());
        }
        else
        {
            _timeOfDay.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_MATCH_TIME_DAY.ToString());
        }
        // Team ids here are used as indices into the quick play team list, so they must be in
        // range for it.
        _myTeam.text = I2Utility.Instance.GetTermValue(StaticGameData.Instance.GetQuickPlayTeamInfo()[mMatchDataBase._PlayerTeamId]._JsersyDisplayName);
        _oppTeam.text = I2Utility.Instance.GetTermValue(StaticGameData.Instance.GetQuickPlayTeamInfo()[mMatchDataBase._OpponentTeamId]._JsersyDisplayName);

        // Flags are matched by country short name; when none matches, the flag image is hidden.
        int countryFlgIndex= FindFlagIndex(StaticGameData.Instance.GetQuickPlayTeamInfo()[mMatchDataBase._PlayerTeamId]._CountryShortName);
        if (countryFlgIndex != -1)
        {
            myTeamImage.sprite = uiTeamSelection.countryFlags[countryFlgIndex].flagImage;
            myTeamImage.gameObject.SetActive(true);
        }
        else
        {
            myTeamImage.gameObject.SetActive(false);
        }

        int countryFlgIndexTwo = FindFlagIndex(StaticGameData.Instance.GetQuickPlayTeamInfo()[mMatchDataBase._OpponentTeamId]._CountryShortName);
        if (countryFlgIndexTwo != -1)
        {
            oppTeamImage.sprite = uiTeamSelection.countryFlags[countryFlgIndexTwo].flagImage;
            oppTeamImage.gameObject.SetActive(true);
        }
        else
        {
            oppTeamImage.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Linear search returning the first exact, case-sensitive name match, or -1.
    /// </summary>
    private int FindFlagIndex(string currentTeam)
    {
        for (int i = 0; i < uiTeamSelection.countryFlags.Count; i++)
        {
            if (uiTeamSelection.countryFlags[i].flagName == currentTeam)
            {
                return i;
            }
        }
        return -1;
    }

    private void SetConstantText()
    {
        _TargetHeader.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_OPPONENTINNING_POPUP_TITLE.ToString());
    }
    private void SetStadium()
    {
        _StadiumImg.sprite = Resources.Load<Sprite>("Stadium/" + mMatchDataBase._StadiumSceneName);
        mMyTeamName = string.Empty;
        mOppTeamName = string.Empty;
        int teamId = 0;
        TeamDataContainer homeTeamData = StaticGameData.Instance.GetTeamInfo(mMatchDataBase._PlayerTeamId, GameMode.QuickPlay);
        if (homeTeamData != null)
        {
            mMyTeamName = I2Utility.Instance.GetTermValue(homeTeamData._JsersyDisplayName); 
        }
        TeamDataContainer awayTeamData = StaticGameData.Instance.GetTeamInfo(mMatchDataBase._OpponentTeamId, GameMode.QuickPlay);
        if (awayTeamData != null)
        {
            mOppTeamName = I2Utility.Instance.GetTermValue(awayTeamData._JsersyDisplayName);
        }

        if (mMatchDataBase._IsHomeGround)
        {
            teamId = homeTeamData._TeamId;
            _StadiumName.text = mMyTeamName;
        }
        else
        {
            teamId = awayTeamData._TeamId;
            _StadiumName.text = mOppTeamName;
        }

        int i = UnityEngine.Random.Range(0, 5);
        string line = string.Empty;
        switch (i)
        {
            case 0:
                line=I2Utility.Instance.GetTermValue(LocalizationKey.KEY_IPL_MATCH_SUMMARY_TARGET_ADJ_1.ToString());

                break;
            case 1:
                line = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_IPL_MATCH_SUMMARY_TARGET_ADJ_2.ToString());
                break;
            case 2:
                line = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_IPL_MATCH_SUMMARY_TARGET_ADJ_3.ToString());
                break;
            case 3:
                line = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_IPL_MATCH_SUMMARY_TARGET_ADJ_4.ToString());
                break;
            case 4:
                line = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_IPL_MATCH_SUMMARY_TARGET_ADJ_5.ToString());
                break;
        }

    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so a zero timeScale would stall this. The mMatchStarted
    /// flag makes the scene switch happen once per screen instance, even if Show started the
    /// coroutine more than once.
    /// </summary>
    IEnumerator LoadScene()
    {
        yield return new WaitForSeconds(3f);
        if (mMatchStarted==false)
        {
            mMatchStarted = true;
            // The cast requires the current match data to be QuickPlayModeMatchData; any other
            // type throws InvalidCastException before the scene switch.
            int fixtureMatchIndex = ((QuickPlayModeMatchData)ProfileManager.Instance.GetCurrPlayingMatchData())._MatchIndexInFixture;
            SoundManager.Instance.PlayUISound(SoundManager.UISOUND.BUTTON_CLICK, false, 1f);
            MainContoller.pInstance._ShowLoadingTips = true;
            MainContoller.pInstance.SwitchScene("ballphysics");
            base.OnBack();
            StopCoroutine("LoadScene");
        }
    }
}
