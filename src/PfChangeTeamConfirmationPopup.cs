/*
 * Configures a change-team confirmation dialog: fixed title, body and cancel texts, plus a right
 * button that is either a plain confirm or a price with a currency icon. It then applies one
 * colour scheme to the background, title, body and both buttons.
 */
using UnityEngine;
using ss;
using UnityEngine.UI;
using Utils;


public class PfChangeTeamConfirmationPopup : UiDialog {

    public const int BUTTON_LEFT_INDEX = 0;

    public const int BUTTON_RIGHT_INDEX = 1;

    public UnityEngine.UI.Image _CurrencyHolderImg;

    public UnityEngine.UI.Image _CurrencyImg;

    public Sprite _CoinSprite;

    public Sprite _GemSprite;

    /// <summary>
    /// aStoreId 0 means no cost; any other value shows aCount as a formatted price and picks the
    /// icon from aStoreId.
    /// </summary>
    public void SetData(int aStoreId = 0, int aCount = 0)
    {
        // Colour channels run from 0 to 1, so 25f / 255f is about 0.098.
        Color aBGColor = new Color(25f / 255f, 40f / 255f, 90f / 255f);
        Color aButtonColor = new Color(73f / 255f, 108f / 255f, 190f / 255f);
        SetTitleText(LocalizationKey.KEY_ALERT);
        SetBodyText(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_IPL_CHANGE_TEAM_BODY.ToString()), false);
        SetButtonText(BUTTON_LEFT_INDEX, string.Empty + LocalizationKey.KEY_CANCEL);
        if (aStoreId == 0)
        {
            SetButtonText(BUTTON_RIGHT_INDEX, string.Empty + LocalizationKey.KEY_CONFIRM);
            _CurrencyHolderImg.gameObject.SetActive(false);
        }
        else
        {
            _CurrencyHolderImg.gameObject.SetActive(true);
            SetButtonText(BUTTON_RIGHT_INDEX, GenericFunctionHolder.NumberFormatter(aCount));
            _CurrencyHolderImg.color = aBGColor;
            SetCurrencyImage(aStoreId);
        }

        SetBGColor(aBGColor);
        SetTitleColor(Color.white, aBGColor);
        SetTextBodyColor(Color.white);
        SetButtonColor(BUTTON_LEFT_INDEX, aButtonColor, Color.white);
        SetButtonColor(BUTTON_RIGHT_INDEX, aButtonColor, Color.white);
    }

    private void SetCurrencyImage(int storeID)
    {
        // Only the global grind and premium store ids set an icon; any other id keeps the sprite
        // already on the image.
        if (storeID == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForGrindCurrency)
        {
            _CurrencyImg.sprite = _CoinSprite;
        }
        else if (storeID == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForPremiumCurrency)
        {
            _CurrencyImg.sprite = _GemSprite;
        }
    }
}
