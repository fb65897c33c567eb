using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using I2.Loc;
using CMSUtility;
using ss;

/// <summary>
/// The event's team selection (screen 7): the owned cards with their stamina; a tap puts a card in
/// the team (SetEventModeUserTeam) or takes it out, a card without stamina is refused. The team of
/// eleven plays the event match, each card spending a point of stamina; stamina comes back over time
/// or, for the whole team, for gems. A match left in the middle goes on instead.
/// </summary>
public class UiEventCricketerSelection : UiOverlayScreen
{
    private const int TEAM_SIZE = 11;

    public Text _PfCard;
    public Transform _Content;
    public Text _TextTeam;
    public Text _TextPlay;

    private List<int> mTeam = new List<int>();
    private int mRechargeCost;
    private PurchaseConfirmationPopup mConfirmationPopup;
    private UiDialog mMessagePopup;

    protected override void Awake()
    {
        base.Awake();
        mID = UiScreenID.SCREEN_EVENTCRICKETER_SELECTION;
    }

    public override void Show()
    {
        base.Show();
        // Stamina comes back by the game server's clock.
        if (!TimeSynchronizer.Instance.TimeStampReceivedFlag)
        {
            TimeSynchronizer.Instance.RecordTimeStamp();
        }
        mTeam = ProfileManager.Instance.pUserData.pEventModeUserTeam.Where(id => ProfileManager.Instance.GetCrickterCardInfo(id) != null).ToList();
        Refresh();
    }

    private void Refresh()
    {
        foreach (Transform child in _Content)
        {
            Destroy(child.gameObject);
        }
        foreach (CricketerCard card in ProfileManager.Instance.GetOwnedCricketerCards())
        {
            Text tile = Instantiate(_PfCard, _Content);
            tile.name = "Card" + card.pProduct._ProductId;
            // The time to full stamina is empty at full stamina.
            string lTimeToFull = card.GetFormatedTime();
            tile.text = "[" + card.pProduct._ProductId + "] " + card.pCricketer._Name + "  " + card.GetRarity() + "  Stamina " + card.pCurrentStamina + "/" + card.pCricketer._MaxStamina
                + (lTimeToFull.Length > 0 ? " " + Term(LocalizationKey.KEY_FULL_STAMINA) + " " + lTimeToFull : string.Empty)
                + (mTeam.Contains(card.pCricketer._CricketerId) ? "  " + Term(LocalizationKey.KEY_MY_TEAM) : string.Empty);
            tile.gameObject.AddComponent<Button>().onClick.AddListener(() => OnClickCard(card));
        }
        _TextTeam.text = Term(LocalizationKey.KEY_MY_TEAM) + " " + mTeam.Count + "/" + TEAM_SIZE;
        _TextPlay.text = Term(PlayerPrefsPlus.HasKey(EventModeMatchData.KEY_SAVED_MATCH) ? LocalizationKey.KEY_CONTINUE : LocalizationKey.KEY_PLAY);
    }

    private void OnClickCard(CricketerCard aCard)
    {
        int lId = aCard.pCricketer._CricketerId;
        if (mTeam.Contains(lId))
        {
            mTeam.Remove(lId);
        }
        else if (aCard.pCurrentStamina < 1)
        {
            ShowToast.Instance.ShowToastOnUiThread(Term(LocalizationKey.KEY_TEAM_NOTREADY_POPUP_INFO));
            return;
        }
        else if (mTeam.Count < TEAM_SIZE)
        {
            mTeam.Add(lId);
        }
        // The saved team always holds eleven places, -1 for an empty one.
        ProfileManager.Instance.SetEventModeUserTeam(mTeam.Concat(Enumerable.Repeat(-1, TEAM_SIZE - mTeam.Count)).ToArray());
        Refresh();
    }

    public void OnPlay()
    {
        string lSaved = PlayerPrefsPlus.GetString(EventModeMatchData.KEY_SAVED_MATCH, string.Empty);
        if (!string.IsNullOrEmpty(lSaved))
        {
            EventModeMatchData lMatch = JsonUtility.FromJson<EventModeMatchData>(lSaved);
            lMatch._IsNewMatch = false;
            StartCoroutine(LoadMatch(lMatch));
            return;
        }
        if (mTeam.Count < TEAM_SIZE || mTeam.Any(id => ProfileManager.Instance.GetCrickterCardInfo(id).pCurrentStamina < 1))
        {
            ShowMessage(LocalizationKey.KEY_TEAM_NOTREADY_POPUP_TITLE, LocalizationKey.KEY_TEAM_NOTREADY_POPUP_INFO);
            return;
        }
        foreach (int id in mTeam)
        {
            ProfileManager.Instance.GetCrickterCardInfo(id).ConsumeStamina(1);
        }
        // The player's side wears the kit of the first team of the event team table.
        EventSpecificFTUE.EventDetail lEvent = StaticGameData.Instance.pEventSpecificFTUE._FTUE_Event_Detail_Data;
        EventModeMatchData lNewMatch = new EventModeMatchData();
        lNewMatch._EventId = StaticGameData.Instance.pEventSpecificFTUE._FTUE_EventId;
        lNewMatch._PlayerTeamId = 1;
        lNewMatch._OpponentTeamId = lEvent._TeamId;
        lNewMatch._StadiumSceneName = lEvent._StadiumName;
        lNewMatch._BallsToPlay = lEvent._OverLimits * 6;
        lNewMatch._IsNewMatch = true;
        StartCoroutine(LoadMatch(lNewMatch));
    }

    /// <summary>
    /// The event's files and tables come first (the AI score table sets a new match's target).
    /// </summary>
    private IEnumerator LoadMatch(EventModeMatchData aMatch)
    {
        if (!FileManager.Instance.GetDownloadStatus(FileDownloadCheckPoint.eEventModeCheckPoint))
        {
            DownloadManager.Instance.StartRequireFilesDownload(FileDownloadCheckPoint.eEventModeCheckPoint);
            yield return new WaitUntil(() => FileManager.Instance.GetDownloadStatus(FileDownloadCheckPoint.eEventModeCheckPoint));
        }
        StaticGameData.Instance.FetchEventRelatedData();
        yield return new WaitUntil(() => StaticGameData.Instance.FetchEventRelatedDataSuccess());
        if (aMatch._IsNewMatch)
        {
            aMatch.CalculateAIScore();
            PlayerPrefsPlus.SetString(EventModeMatchData.KEY_SAVED_MATCH, JsonUtility.ToJson(aMatch));
        }
        ProfileManager.Instance.SetCurrGameMode(GameMode.EVENT);
        ProfileManager.Instance.SetCurrPlayingMatchData(aMatch);
        MainContoller.pInstance._ShowLoadingTips = true;
        MainContoller.pInstance.SwitchScene("ballphysics", LoadSceneMode.Single);
    }

    /// <summary>
    /// Every card of the team back to full stamina, for the gems their missing points cost.
    /// </summary>
    public void OnRechargeAll()
    {
        mRechargeCost = mTeam.Sum(id => ProfileManager.Instance.GetCrickterCardInfo(id).CalculateCostToIncrementFullStamina());
        if (mRechargeCost == 0)
        {
            return;
        }
        mConfirmationPopup = UiScreenManager.pInstance.ShowPopup("PfPurchaseConfirmationPopup", OnRechargeResult, true, true) as PurchaseConfirmationPopup;
        mConfirmationPopup.SetIcon(LocalizationKey.KEY_RECHARGETEAM_POPUP_TITLE, LocalizationKey.KEY_RECHARGETEAM_POPUP_INFO, LocalizationKey.KEY_RECHARGE_ALL,
            LocalizationKey.KEY_CANCEL, mRechargeCost, 0, 0, false, true);
    }

    private void OnRechargeResult(int aResult)
    {
        if (aResult == UiDialog.BTN_OK)
        {
            UiScreenManager.pInstance.RegisterAnimationCompleteEvent(Recharge);
        }
        if (aResult > 0)
        {
            mConfirmationPopup.Hide();
        }
    }

    private void Recharge()
    {
        UiScreenManager.pInstance.UnRegisterAnimationCompleteEvent();
        if (!ProfileManager.Instance.ConsumePremiumCurrency(mRechargeCost, true))
        {
            ShowMessage(LocalizationKey.KEY_NOT_ENOUGH_GEM_PURCHASESTAMINA_TITLE, LocalizationKey.KEY_NOT_ENOUGH_GEM_PURCHASESTAMINA_INFO);
            return;
        }
        foreach (int id in mTeam)
        {
            ProfileManager.Instance.GetCrickterCardInfo(id).AddStaminaMax();
        }
        VRManager.pVRManagerInstance.pUiTopBar.OnUserProfileDataUpdate();
        Refresh();
    }

    private void ShowMessage(LocalizationKey aTitle, LocalizationKey aBody)
    {
        mMessagePopup = UiScreenManager.pInstance.ShowPopup("PfGenericPopup2Btn", OnMessageResult, true, true);
        mMessagePopup.SetTitleText(aTitle);
        mMessagePopup._TextBody.gameObject.GetOrAddComponent<Localize>().Term = aBody.ToString();
        mMessagePopup._TextButton[0].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_OK.ToString();
        mMessagePopup._TextButton[1].transform.parent.gameObject.SetActive(false);
    }

    private void OnMessageResult(int aResult)
    {
        if (aResult > 0)
        {
            mMessagePopup.Hide();
        }
    }

    private static string Term(LocalizationKey aKey)
    {
        return I2Utility.Instance.GetTermValue(aKey.ToString());
    }
}
