/*
 * Binds the OK button, the header and nine body texts of a dialog to localization terms when it
 * starts, so each shows the text of its matching term in the current language.
 */
using I2.Loc;
using ss;
using UnityEngine;
using UnityEngine.UI;

public class PermissionPopup : UiDialog
{
	public Text _TextHeader;

	public Text _LText1;

	public Text _LText2;

	public Text _LText3;

	public Text _LText4;

	public Text _LText5;

	public Text _LText6;

	public Text _LText7;

	public Text _LText8;

	public Text _LText9;

	protected override void Start()
	{
		// base.Start runs before the terms are assigned, so the UiDialog start-up comes first.
		base.Start();
		// Only the first entry of the inherited _TextButton list gets a term. The body texts map
		// one to one, from _LText1 with KEY_PERMISSION_TEXT1 through _LText9 with
		// KEY_PERMISSION_TEXT9.
		_TextButton[0].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_OK.ToString();
		_TextHeader.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_PERMISSION_TITLE.ToString();
		_LText1.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_PERMISSION_TEXT1.ToString();
		_LText2.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_PERMISSION_TEXT2.ToString();
		_LText3.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_PERMISSION_TEXT3.ToString();
		_LText4.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_PERMISSION_TEXT4.ToString();
		_LText5.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_PERMISSION_TEXT5.ToString();
		_LText6.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_PERMISSION_TEXT6.ToString();
		_LText7.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_PERMISSION_TEXT7.ToString();
		_LText8.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_PERMISSION_TEXT8.ToString();
		_LText9.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_PERMISSION_TEXT9.ToString();
	}
}
