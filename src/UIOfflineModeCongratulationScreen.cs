/*
 * Congratulation overlay whose Show is held back until Start has set the localized labels;
 * pressing OK plays a click and loads the Home scene.
 */
using UnityEngine;
using ss;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIOfflineModeCongratulationScreen : UiOverlayScreen
{
    public Text _CongratulationText;

    public Text _WonMsgText;

    public Text _OkText;

    private bool mIsShowCalled;

    private bool mIsStartCalled;

    protected override void Awake()
    {
        base.Awake();
        mID = UiScreenID.SCREEN_OFFLINE_CONGRATULATION_SCREEN;
    }

    protected override void Start()
    {
        base.Start();
        SetConstantText();
        mIsStartCalled = true;
        // A Show requested before Start is replayed here, once the labels are set.
        if (mIsShowCalled)
            Show();
    }

    public override void Show()
    {
        // Recording the request first lets Start honour a call that arrives before it.
        mIsShowCalled = true;
        if (mIsStartCalled)
        {
            Hide();
            base.Show();
        }
    }

    private void SetConstantText()
    {
        _CongratulationText.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_CONGRATULATIONS.ToString());
        _WonMsgText.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_IPL_WON_MSG.ToString());
        _OkText.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_OK.ToString());
    }

    public void OnClickOkButton()
    {
        SoundManager.Instance.PlayUISound(SoundManager.UISOUND.BUTTON_CLICK, false, 1f);
        // Single mode unloads the current scenes when Home loads.
        MainContoller.pInstance.SwitchScene("Home", LoadSceneMode.Single);
    }
}
