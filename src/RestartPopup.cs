/*
 * At start, sets I2 localization terms on the restart dialog's yes and no buttons, its title and
 * its four body lines. The energy and RP text fields are not written here.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class RestartPopup : ss.UiDialog {

	// Public Variables
	public Text _LText1;

    public Text _LText2;

    public Text _LText3;

    public Text _LText4;

    public Text _TextEnergy;

    public Text _TextRP;

    #region Unity LifeCycle

    protected override void Start()
    {
        base.Start();
        // Button 0 is given the yes term and button 1 the no term. The term is set on a Localize
        // component that is reused or added.
        _TextButton[0].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_YES.ToString();
		_TextButton[1].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_NO.ToString();
        _TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_RESTART_POPUP_TITLE.ToString();
        _LText1.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_RESTART_POPUP_Text1.ToString();
        _LText2.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_RESTART_POPUP_Text2.ToString();
        _LText3.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_RESTART_POPUP_Text3.ToString();
        _LText4.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_RESTART_POPUP_Text4.ToString();

    }

    #endregion

}
