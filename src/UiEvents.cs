using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using ss;

/// <summary>
/// The events tab (screen 6). Without the game's server there is no event schedule: the event shown
/// is the one the game's EventSpecificFTUE describes (its team, overs and match reward), with the
/// player's standing in it. Entering it costs an event ticket; once entered, its team selection and
/// its standing open from here.
/// </summary>
public class UiEvents : UiOverlayScreen
{
    public Text _TextEventName;
    public Text _TextEventInfo;
    public Text _TextReward;
    public Text _TextStanding;
    public Button _ButtonEnter;
    public Button _ButtonPlay;
    public Button _ButtonLeaderBoard;

    private PurchaseConfirmationPopup mConfirmationPopup;
    private UiDialog mMessagePopup;

    protected override void Awake()
    {
        base.Awake();
        mID = UiScreenID.SCREEN_EVENTS;
    }

    public override void Show()
    {
        base.Show();
        Refresh();
    }

    private void Refresh()
    {
        EventSpecificFTUE lEvent = StaticGameData.Instance.pEventSpecificFTUE;
        EventSpecificFTUE.MatchReward lReward = lEvent._FTUE_Match_Reward_Data;
        TeamDataContainer lTeam = StaticGameData.Instance.GetTeamInfo(lEvent._FTUE_Event_Detail_Data._TeamId, GameMode.EVENT);
        _TextEventName.text = lEvent._FTUE_EventName;
        _TextEventInfo.text = Term(LocalizationKey.KEY_VS) + " " + I2Utility.Instance.GetTermValue(lTeam._DisplayName) + "  "
            + lEvent._FTUE_Event_Detail_Data._OverLimits + " " + Term(LocalizationKey.KEY_OVERS);
        _TextReward.text = Term(LocalizationKey.KEY_REWARD) + ": " + lReward._BaseTrophy * lReward._TrophyMultipler + " " + Term(LocalizationKey.KEY_EVENT_TROPHY)
            + ", " + lReward._BaseGrind * lReward._CurrencyMultipler + " " + Term(LocalizationKey.KEY_COINS)
            + ", " + lReward._BasePremium * lReward._CurrencyMultipler + " " + Term(LocalizationKey.KEY_GEMS) + ", " + lReward._BaseXP + " XP";

        UserProfileDataContainer.EventProgressionData lProgression = new UserProfileDataContainer.EventProgressionData();
        bool lEntered = ProfileManager.Instance.GetParticipatedEventInfo(lEvent._FTUE_EventId, ref lProgression);
        _TextStanding.text = lEntered ? Term(LocalizationKey.KEY_EVENT_TROPHY) + " " + lProgression._TrophyCnt : Term(LocalizationKey.KEY_LEADERBOARD_ENTRY_MSG);
        _ButtonEnter.gameObject.SetActive(!lEntered);
        _ButtonPlay.gameObject.SetActive(lEntered);
        _ButtonLeaderBoard.gameObject.SetActive(lEntered);
    }

    /// <summary>
    /// The entry takes one event ticket, as its confirmation says; without one, the store's tickets
    /// are offered instead.
    /// </summary>
    public void OnEnter()
    {
        if (ProfileManager.Instance.GetInventoryItemCount(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForEventTicket) < 1)
        {
            mMessagePopup = UiScreenManager.pInstance.ShowPopup("PfGenericPopup2Btn", OnNoTicketResult, true, true);
            mMessagePopup.SetTitleText(LocalizationKey.KEY_NOT_ENOUGH_EVENTTICKET_POPUP_TITLE);
            mMessagePopup._TextBody.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_NOT_ENOUGH_EVENTTICKET_POPUP_INFO.ToString();
            mMessagePopup._TextButton[0].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_NOT_ENOUGH_EVENTTICKET_POPUP_BUTTONTXT.ToString();
            mMessagePopup._TextButton[1].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_CANCEL.ToString();
            return;
        }
        mConfirmationPopup = UiScreenManager.pInstance.ShowPopup("PfPurchaseConfirmationPopup", OnEnterResult, true, true) as PurchaseConfirmationPopup;
        mConfirmationPopup.SetIcon(LocalizationKey.KEY_EVENTENTRY_CONFIRMATION_POPUP_TITLE, LocalizationKey.KEY_EVENTENTRY_CONFIRMATION_POPUP_INFO,
            LocalizationKey.KEY_ENTER, LocalizationKey.KEY_CANCEL, 0, 1, 0);
    }

    private void OnEnterResult(int aResult)
    {
        if (aResult == UiDialog.BTN_OK && ProfileManager.Instance.ConsumeItemFromInvetory(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForEventTicket, 1, true))
        {
            ProfileManager.Instance.EnterToEvent(StaticGameData.Instance.pEventSpecificFTUE._FTUE_EventId);
            VRManager.pVRManagerInstance.pUiTopBar.OnUserProfileDataUpdate();
            Refresh();
        }
        if (aResult > 0)
        {
            mConfirmationPopup.Hide();
        }
    }

    /// <summary>
    /// Get Tickets opens the store once the popup has slid out.
    /// </summary>
    private void OnNoTicketResult(int aResult)
    {
        if (aResult == UiDialog.BTN_YES)
        {
            UiScreenManager.pInstance.RegisterAnimationCompleteEvent(OpenStore);
        }
        if (aResult > 0)
        {
            mMessagePopup.Hide();
        }
    }

    private void OpenStore()
    {
        UiScreenManager.pInstance.UnRegisterAnimationCompleteEvent();
        ((UiHome)mParent).OnClickStore();
    }

    public void OnPlay()
    {
        ((UiHome)mParent).OnClickEventCricketerSelection();
    }

    public void OnLeaderBoard()
    {
        ((UiHome)mParent).OnClickEventLeaderBoard();
    }

    private static string Term(LocalizationKey aKey)
    {
        return I2Utility.Instance.GetTermValue(aKey.ToString());
    }
}
