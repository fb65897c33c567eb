/*
 * Binds the OK button, the header and three body texts of a dialog to localization terms when it
 * starts, so each shows its matching term's text in the current language.
 */
using I2.Loc;
using ss;
using UnityEngine;
using UnityEngine.UI;

public class CongratulationPopup : UiDialog
{
	public Text _TextHeader;

	public Text _LText1;

	public Text _LText2;

	public Text _LText3;

	protected override void Start()
	{
		base.Start();
		// Only the first entry of the inherited _TextButton list gets a term; any other button
		// texts are left as they are.
		_TextButton[0].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_OK.ToString();
		_TextHeader.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_CONGRATS_TITLE.ToString();
		_LText1.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_CONGRATS_TEXT1.ToString();
		_LText2.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_CONGRATS_TEXT2.ToString();
		_LText3.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_CONGRATS_TEXT3.ToString();
	}
}
