/*
 * Holds the serialized Text and Button references for a reward dialog and has no behaviour of its
 * own.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetRewardPopup : ss.UiDialog {

    // Public Variables
    public Text _TextName;

    public Text _TextTeamName;

    public Text _TextBattingPower;

    public Text _TextBowlingPower;

    public Text _TextBattingStyle;

    public Text _TextBowlingStyle;

    public Text _TextStar;

    public Text _TextMaxStamina;

    public Text _TextClaim;

    public Text _TextTimer;

	public Text _LcricketerType;

	public Text _LbattingPower;

	public Text _LbowlingPower;

	public Text _LbattingStyle;

	public Text _LbowlingStyle;

	public Text _LyouEarned;

	public Text _Lbatting;

	public Text _Lbowling;

	public Text _LType;

	public Text _LmaxStamina;

	public Button _ButtonAD;

	public Button _ButtonWait;

	public Button _ButtonClose;
}
