/*
 * Fills a store dialog for one product, then centers its price rows. SetProductItem writes the
 * title, price, discount, currency icons, one tile per bundled item and the timer and button
 * visibility, then marks the product as assigned. On the next Update that flag triggers a single
 * pass that lines each currency icon up beside its price text. Calling SetProductItem again adds
 * more tiles to the same container.
 */
using ss;
using UnityEngine;
using UnityEngine.UI;

public class StorePopup : UiDialog
{
    [SerializeField]
    private GameObject _StoreItemPrefab;

    [SerializeField]
    private GameObject _StoreItemContainer;

    [SerializeField]
    private Text _PriceTxt;

    [SerializeField]
    private Text _PriceBeforeOfferTxt;

    [SerializeField]
    private Text _OfferText;

    [SerializeField]
    private Button _BuyButton;

    [SerializeField]
    private Image _IconCurrencyImage;

    [SerializeField]
    private Image _IconCurrencyImageForActualPriceBox;

    [SerializeField]
    private GameObject _OfferGO;

    [SerializeField]
    private Text _TimeText;

    [SerializeField]
    private Text _TimeLeftLabel;

    public Text _LDuplicateCricketer;
    public GameObject _BuyPanel;
    public Text _TextBtnContinue;
    public GameObject _BtnContinue;

    StoreProductData mStoreProductData;

    bool mReadTime = false;

    bool mIsAdjustAlignmentDone = false;

    bool mIsProductAssigned = false;

    /// <summary>
    /// aIsPurchased swaps the buy panel for a Continue button; every other element is filled the
    /// same way either way.
    /// </summary>
    public void SetProductItem(StoreProductData aStoreProductData,bool aIsPurchased=false)
    {
        _LDuplicateCricketer.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_LIQUIDATE.ToString());
        this.mStoreProductData = aStoreProductData;
        _TextTitle.GetComponent<I2.Loc.Localize>().SetTerm(aStoreProductData._Title);

        // The offer badge is shown first and hidden further down, either when an IN_APP product
        // has no internet or when there is no discount.
        _OfferGO.SetActive(true);
        switch (aStoreProductData._PurchaseVia)
        {
            case StoreProductData.ConsumeVia.IN_APP:
                // Buy starts disabled and is enabled only when the internet check succeeds.
                // Offline the price reads No Internet; online the price text keeps whatever it
                // already showed.
                _BuyButton.interactable = false;
                _PriceBeforeOfferTxt.text = string.Empty;
                if(!InternetReachabilityVerifier.Instance.CheckForInternet())
                {
                    _PriceTxt.text = "No Internet";
                    _OfferGO.SetActive(false);
                }
                else
                    _BuyButton.interactable = true;

                break;

            case StoreProductData.ConsumeVia.IN_GAME_CURRENCY:
                // A non-zero premium price takes precedence over the grind price, the same choice
                // GetCost makes.
                if(aStoreProductData._PremiumCurrency != 0)
                {
                    // The arithmetic is integer: a price of 99 with a 15 percent discount gives 99
                    // - 1485/100 = 99 - 14 = 85, while the struck-out price shows 99.00. Products
                    // bought any way other than IN_APP or IN_GAME_CURRENCY leave both price texts
                    // untouched.
                    _PriceTxt.text = (aStoreProductData._PremiumCurrency -((aStoreProductData._PremiumCurrency * aStoreProductData._SellDiscount)/100)).ToString();
                    _PriceBeforeOfferTxt.text = aStoreProductData._PremiumCurrency.ToString("0.00");

                }
                else 
                {
                    _PriceTxt.text =  (aStoreProductData._GrindCurrency -((aStoreProductData._GrindCurrency * aStoreProductData._SellDiscount)/100)).ToString();
                    _PriceBeforeOfferTxt.text = aStoreProductData._GrindCurrency.ToString("0.00");
                }

                break;
        }

        // A discount of zero hides the badge; any other value is shown as that number followed by
        // a percent sign.
        if(aStoreProductData._SellDiscount != 0)
        {
            _OfferText.text = aStoreProductData._SellDiscount.ToString()+"%";
        }
        else
        {
            _OfferGO.SetActive(false);
        }

        
        // The icon is looked up under the Store folder of Resources. When nothing is found, both
        // currency icons are hidden, and Update then centers the bare price texts instead.
        Sprite currencyImage = Resources.Load<Sprite>("Store/"+aStoreProductData._CurrencyIconUrl);
        if(currencyImage!=null)
        {
            _IconCurrencyImage.sprite = currencyImage;
            _IconCurrencyImageForActualPriceBox.sprite = currencyImage;
        }
        else
        {
            _IconCurrencyImage.gameObject.SetActive(false);
            _IconCurrencyImageForActualPriceBox.gameObject.SetActive(false);
        }

        // One tile is cloned into the container for each bundled item. Ids are checked in turn
        // against the global store ids for coins, gems, energy, unlimited energy, cricketer cards
        // and event tickets. The count is read from _ItemCountList at the same index. A tile for a
        // card, or for an id that matches none of these, gets no SetItem call.
        for(int ctr=0; ctr < aStoreProductData._ItemList.Length; ++ctr)
        {
            UIStorePopupItem uiStoreItemPopup = null;
            uiStoreItemPopup = Instantiate(_StoreItemPrefab, _StoreItemContainer.transform).GetComponent<UIStorePopupItem>();

            if(aStoreProductData._ItemList[ctr] == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForGrindCurrency)
            {
                uiStoreItemPopup.SetItem("COINS", aStoreProductData._ItemCountList[ctr].ToString(), "Store/coins_icon");
            }
            else if(aStoreProductData._ItemList[ctr] == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForPremiumCurrency)
            {
                uiStoreItemPopup.SetItem("GEMS", aStoreProductData._ItemCountList[ctr].ToString(), "Store/gems_icon");
            }
            else if(aStoreProductData._ItemList[ctr] == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForEnergy)
            {
                uiStoreItemPopup.SetItem("ENERGY", aStoreProductData._ItemCountList[ctr].ToString(), "Store/energy_icon");
            }
            else if(aStoreProductData._ItemList[ctr] == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForUnlimitedEnergy)
            {
                uiStoreItemPopup.SetItem("ENERGY", "UNLIMITED", "Store/energy_icon");
            }
            else if(StaticGameData.Instance.pGlobalDataInstance.IsCricketerCard(aStoreProductData._ItemList[ctr]))
            {
                StoreProductData lProductData = null;

                if(StaticGameData.Instance.TryGetStoreProductInfo(aStoreProductData._ItemList[ctr], out lProductData))
                {
                    CricketerCard lCard =  ProfileManager.Instance.GetCrickterCardInfo(lProductData._ItemList[0]);
                }
            }
            else if(aStoreProductData._ItemList[ctr] == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForEventTicket)
            {
                uiStoreItemPopup.SetItem("EVENT TICKET", aStoreProductData._ItemCountList[ctr].ToString(), "Store/eventticket_icon");
            }
        }

        // The template is hidden only after the loop, so each clone keeps the active state the
        // template had when it was cloned.
        _StoreItemPrefab.SetActive(false);
        // This flag lets Update run its one-time alignment.
        mIsProductAssigned = true;
        // Only time-bound products, those with a positive _ValidForSeconds, keep the timer texts;
        // all others hide them.
        if(aStoreProductData.IsTimeBound())
        {
            mReadTime = true;
        }
        else
        {
            _TimeText.gameObject.SetActive(false);
            _TimeLeftLabel.gameObject.SetActive(false);
        }

        _BuyPanel.SetActive(!aIsPurchased);
        _BtnContinue.SetActive(aIsPurchased);
        _TextBtnContinue.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_CONTINUE.ToString());
    }



    /// <summary>
    /// The alignment waits at least one frame after SetProductItem and runs once.
    /// mIsAdjustAlignmentDone is never cleared, so a later SetProductItem call on the same popup is
    /// not re-aligned.
    /// </summary>
    void Update()
    {
        if(mIsProductAssigned && !mIsAdjustAlignmentDone)
        {
            mIsAdjustAlignmentDone = true;

            if(_IconCurrencyImage.gameObject.activeInHierarchy && _PriceTxt.gameObject.activeInHierarchy)
            {
                float iconX = _IconCurrencyImage.GetComponent<RectTransform>().sizeDelta.x;
                float priceX = _PriceTxt.GetComponent<RectTransform>().sizeDelta.x;
                float totalX = iconX + priceX;

                // The icon and price are placed side by side and centered as a pair around x 0.
                // With an icon 40 wide and a price 100 wide, totalX is 140, the icon's center goes
                // to -70 + 20 = -50 and the price's center to -50 + 20 + 50 = 20, so the pair
                // spans -70 to 70. Only x changes; y is kept.
                _IconCurrencyImage.GetComponent<RectTransform>().anchoredPosition = 
                    new Vector2(-totalX/2 + iconX/2, 
                        _IconCurrencyImage.GetComponent<RectTransform>().anchoredPosition.y);

                _PriceTxt.GetComponent<RectTransform>().anchoredPosition = 
                    new Vector2(_IconCurrencyImage.GetComponent<RectTransform>().anchoredPosition.x + iconX/2 + priceX/2,
                        _PriceTxt.GetComponent<RectTransform>().anchoredPosition.y);



                //Old Pricing 
                float oldpriceX = _PriceBeforeOfferTxt.GetComponent<RectTransform>().sizeDelta.x;
                // The struck-out row reuses the main icon's width for its own icon.
                totalX = iconX + oldpriceX;

                _IconCurrencyImageForActualPriceBox.GetComponent<RectTransform>().anchoredPosition = 
                    new Vector2(-totalX/2 + iconX/2, 
                        _IconCurrencyImageForActualPriceBox.GetComponent<RectTransform>().anchoredPosition.y);

                _PriceBeforeOfferTxt.GetComponent<RectTransform>().anchoredPosition = 
                    new Vector2(_IconCurrencyImageForActualPriceBox.GetComponent<RectTransform>().anchoredPosition.x + iconX/2 + oldpriceX/2,
                        _PriceBeforeOfferTxt.GetComponent<RectTransform>().anchoredPosition.y);

            }
            else
            {
                // When the icon or the price is inactive, both price texts are centered at x 0 and
                // keep their y.
                _PriceTxt.GetComponent<RectTransform>().anchoredPosition =  new Vector2(0, _PriceTxt.GetComponent<RectTransform>().anchoredPosition.y);

                _PriceBeforeOfferTxt.GetComponent<RectTransform>().anchoredPosition =
                    new Vector2(0, _PriceBeforeOfferTxt.GetComponent<RectTransform>().anchoredPosition.y);
            }

        }
    }
}
