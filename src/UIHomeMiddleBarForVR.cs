/*
 * Fills the home screen's legendary tile with localized text for the player's current legendary
 * match. The match is found through the set and match indices saved in PlayerPrefsPlus and the
 * StaticGameData tables. The titles come from I2 terms, and all of it runs once in Start.
 */
using System.Text;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class UIHomeMiddleBarForVR : MonoBehaviour
{
    public Text _TextContinue;
    public Text _TextLegend;
    public Text _TextTeamNames;
    public Text _TextMatchNum;
    public Button _LegendaryButton;

    public Text _TextQuickplayTitle;
    public Text _MultiplayerTitle;
    // Use this for initialization
    void Start()
    {
        DisplayLegendTile();
        _TextQuickplayTitle.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_QUICKPLAY_TITLE.ToString());
        _MultiplayerTitle.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_MULTIPLAYER_TITLE.ToString());
    }

    private void DisplayLegendTile()
    {
        // The saved set index picks a set of matches, and the saved match index picks an entry in
        // that set's content id array. That entry's _Id is the number shown after "#". Both keys
        // default to 0 when nothing has been saved.
        int tMatchNum = StaticGameData.Instance.GetLegendarySetOfMatchesInfo(PlayerPrefsPlus.GetInt("KEY_LEGENDARY_LAST_UNLOCK_SET_INDEX", 0)).GetContentIdArray()[PlayerPrefsPlus.GetInt("KEY_LEGENDARY_LAST_UNLOCK_MATCH_INDEX", 0)]._Id;
        // When the journey is complete, the completion message is shown as well. The team and
        // match text below is filled in either way.
        if (ProfileManager.Instance.IsLegenaryJourneyCompleted())
        {
            tMatchNum = StaticGameData.Instance.GetLegendarySetOfMatchesInfo(PlayerPrefsPlus.GetInt("KEY_LEGENDARY_LAST_UNLOCK_SET_INDEX", 0)).GetContentIdArray()[PlayerPrefsPlus.GetInt("KEY_LEGENDARY_LAST_UNLOCK_MATCH_INDEX", 0)]._Id;
            _TextLegend.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_LEGEND_JOURNEY_COMPLETED.ToString());
            _TextLegend.gameObject.SetActive(true);

        }
            // The match info lookup is passed tMatchNum - 1, so match 5 reads entry 4.
            string tTeamName = I2Utility.Instance.GetTermValue(StaticGameData.Instance.GetLegendaryMatchInfo(tMatchNum - 1).GetUserTeamInfo()._DisplayName);
            string tOppTeamName = I2Utility.Instance.GetTermValue(StaticGameData.Instance.GetLegendaryMatchInfo(tMatchNum - 1).GetOppoTeamInfo()._DisplayName);

            StringBuilder tTempString = new StringBuilder();
            tTempString.Append(tTeamName);
            tTempString.Append(" ");
            tTempString.Append(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_VS.ToString()));
            tTempString.Append(" ");
            tTempString.Append(tOppTeamName);

            StringBuilder tTempString1 = new StringBuilder();
            tTempString1.Append(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_MATCH.ToString()));
            tTempString1.Append(" #");
            tTempString1.Append(tMatchNum);

            _TextTeamNames.text = I2Utility.Instance.GetTermValue(tTempString.ToString());
            _TextMatchNum.text = I2Utility.Instance.GetTermValue(tTempString1.ToString());
            // Gets or adds a Localize component, so the Continue label follows the I2 term instead
            // of holding fixed text.
            _TextContinue.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_CONTINUE.ToString();
    }
}
