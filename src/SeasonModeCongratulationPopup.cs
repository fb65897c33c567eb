/*
 * Fills the congratulation, season-won message and OK labels with localized text, but only when
 * InitPopUp is called.
 */
using UnityEngine;
using ss;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SeasonModeCongratulationPopup : UiDialog
{
    public Text _CongratulationText;
    public Text _WonMsgText;
    public Text _OkText;
    private bool mIsShowCalled;
    private bool mIsStartCalled;

    /// <summary>
    /// Must be called before showing, or the three labels keep whatever text they already had.
    /// </summary>
    public void InitPopUp()
    {
        SetConstantText();
    }

    private void SetConstantText()
    {
        _CongratulationText.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_CONGRATULATIONS.ToString());
        _WonMsgText.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_SEASON_WON_CONGRATULATION_MSG.ToString());
        _OkText.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_OK.ToString());
    }

}
