/*
 * Builds a resume-match message by putting both teams' display names into a localized template.
 * SetTemaName looks up the player and opponent teams of a legendary match and reads the template
 * and names from their first language entry. It collects the first and second bracketed
 * placeholders into two reusable builders, then replaces them. pTextRP reads and writes the RP
 * label text directly.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using I2.Loc;

/// <summary>
/// Resume match popup.
/// </summary>
public class ResumeMatchPopup : ss.UiDialog {

	// Public Variables
	public Text _TextRP;
	string originalString = string.Empty;
	char startDelimiter = '[';
	char endDelimiter = ']';
	bool collect;
	StringBuilder mTeamName1 = new StringBuilder();
	StringBuilder mTeamName2 = new StringBuilder();
	#region Getters / Setters

	public string pTextRP {
		get {
			return _TextRP.text;
		}
		set {
			_TextRP.text = value;
		}
	}

	/// <summary>
	/// Example: the template "Resume [A] vs [B]?" gives the placeholders "[A]" and "[B]", which are
	/// then replaced with the two team names.
	/// </summary>
	public void SetTemaName (int aMatchId)
	{
		int lCharacter = 0;
		TeamDataContainer lPlayerTeam = StaticGameData.Instance.GetTeamInfo (StaticGameData.Instance.GetLegendaryMatchInfo (aMatchId)._PlayerTeamId, GameMode.LEGEND);
		TeamDataContainer lOpponentTeam = StaticGameData.Instance.GetTeamInfo (StaticGameData.Instance.GetLegendaryMatchInfo (aMatchId)._OpponentTeamId, GameMode.LEGEND);

		TermData lText = LocalizationManager.GetTermData (LocalizationKey.KEY_INCOMPLETE_MATCH_POPUP_INFO.ToString());
        TermData lPlayerName = LocalizationManager.GetTermData(lPlayerTeam._DisplayName);
        TermData lOpponentName = LocalizationManager.GetTermData(lOpponentTeam._DisplayName);
		// Languages[0] is used for the template and both names, whatever language is currently
		// selected.
		originalString = lText.Languages[0];
		// The builders are fields, so they are cleared here before the placeholders
		// are collected again.
		mTeamName1.Length = 0;
		mTeamName2.Length = 0;
		mTeamName1.Append ("[");
		mTeamName2.Append ("[");
		// '[' turns collecting on but is never added itself, and ']' turns it off and counts a
		// finished placeholder. Text inside the first pair goes to mTeamName1, and text inside
		// every later pair goes to mTeamName2.
		foreach (char c in originalString) {
			if (c == startDelimiter) {
				collect = true;
			}
			if (c == endDelimiter) {
				collect = false;
				lCharacter++;
			}
			if (collect && c != startDelimiter) {
				if (lCharacter == 0) {
					mTeamName1.Append (c);
				} else {
					mTeamName2.Append (c);
				}
			}
		}
		mTeamName1.Append ("]");
		mTeamName2.Append ("]");
        // Replace swaps every occurrence of each placeholder, not only the first.
        originalString = originalString.Replace (mTeamName1.ToString(), lPlayerName.Languages[0]);
        originalString = originalString.Replace (mTeamName2.ToString(), lOpponentName.Languages[0]);

        _TextBody.text = originalString;
    }
	#endregion
}
