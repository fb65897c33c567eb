using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using ss;

/// <summary>
/// The event's standing (screen 8). No leaderboard server is rebuilt: the board lists the player's
/// own entry (name, trophies, rank as kept) and says the rest could not be loaded; its retry asks
/// again.
/// </summary>
public class UiEventLeaderBoard : UiOverlayScreen
{
    public UiLeaderBoardRankBlock _UserRankBlock;
    public Text _TextMessage;

    protected override void Awake()
    {
        base.Awake();
        mID = UiScreenID.SCREEN_EVENT_LEADERBOARD;
    }

    public override void Show()
    {
        base.Show();
        OnRetry();
    }

    public void OnRetry()
    {
        UserProfileDataContainer.EventProgressionData lProgression = new UserProfileDataContainer.EventProgressionData();
        bool lEntered = ProfileManager.Instance.GetParticipatedEventInfo(StaticGameData.Instance.pEventSpecificFTUE._FTUE_EventId, ref lProgression);
        _UserRankBlock.gameObject.SetActive(lEntered);
        if (lEntered)
        {
            _UserRankBlock.SetInfo(new LeaderboardData((ulong)lProgression._Rank, ProfileManager.Instance.GetUserName(), lProgression._TrophyCnt, 0), 0, (ulong)lProgression._Rank);
        }
        _TextMessage.gameObject.GetOrAddComponent<Localize>().Term = (lEntered ? LocalizationKey.KEY_LEADERBOARD_RETRY_MSG : LocalizationKey.KEY_LEADERBOARD_ENTRY_MSG).ToString();
    }
}
