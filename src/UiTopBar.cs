/*
 * Drives the home screen's top bar. It shows level, XP, energy, event tickets and both currencies
 * read from ProfileManager, and routes the bar's buttons to the store, settings, profile and
 * energy popups. Data enters through OnUserProfileDataUpdate, which is called from Update once the
 * profile is ready, from the level-up callback and after purchases. It writes the text at once and
 * queues a ticket count-up pass, guarded by mUpdateScoreCount and _IsScoreAnimationRunning. Most
 * button handlers register a one-shot animation-complete callback with UiAnimationManager and act
 * only when it fires, unregistering it first. Popups are opened by prefab name through
 * UiScreenManager, and their results come back as integer codes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using ss;

public partial class UiTopBar : MonoBehaviour
{
    public Text _TextLevelNo;
    public Text _TextLevelXp;
    public Text _TextLevelXpReq;
    public Image _ImageLevelIcon;
    public Text _TextLevelName;
    public Image _ImageLevelBar;
    public Image _ImageLevelBarBg;
    /// <summary>
    /// Applied to _ImageLevelBarBg in Start. That image's fill mirrors the main bar, except during
    /// the XP reward animation, when it jumps ahead to the target fill.
    /// </summary>
    public Color _ColorLevelBarBg = new Color(1f, 1f, 1f, 0.5f);
    /// <summary>
    /// Colours for filled and empty energy segments in _EnergyBarList.
    /// </summary>
    public Color _ColorGreen = new Color(0.3f, 0.85f, 0.3f, 1f);
    public Color _ColorGray = new Color(0.5f, 0.5f, 0.5f, 1f);

    public Text _TextRP;
    public Text _TextEnergyTimer;
    public Text _TextEnergyFull;
    public Text _TextEventTicket;
    public Text _TextGrindCurrency;
    public Text _TextPremiumCurrency;

    public GameObject _LevelBar;
    public GameObject _EnergyBar;
    public GameObject _TopBarNoInternet;
    /// <summary>
    /// One image per energy point, indexed from 0. The fill methods index it up to GetMaxEnergy() -
    /// 1, so it needs at least that many entries.
    /// </summary>
    public List<Image> _EnergyBarList;

    public Sprite _LevelIconRookie;
    public Sprite _LevelIconSeasoned;
    public Sprite _LevelIconProfessional;
    public Sprite _LevelIconChampion;
    public Sprite _LevelIconMaster;
    public Sprite _LevelIconLegend;
    public Sprite _LevelIconGodLike;

    /// <summary>
    /// Energy as of the last SetScore. OnEnergy uses it to choose between the full, no-energy and
    /// buy-energy popups.
    /// </summary>
    int mCurrentEnergy;

    public Button _BtnSetting;
    public Button _BtnEnergy;
    public Button _BtnEventTicket;
    public Button _BtnGem;
    public Button _BtnCoin;

    public GameObject IconGem;
    public GameObject IconCoin;
    public GameObject IconEventTicket;
    public GameObject IconRP;
    public GameObject IconXP;
    public GameObject IconEnergy;

    /// <summary>
    /// Templates for the flying icons cloned by InitiateAnimateObject; AnimationETCount passes
    /// _AnimationTicket.
    /// </summary>
    public GameObject _AnimationGem;
    public GameObject _AnimationCoin;
    public GameObject _AnimationTicket;
    public GameObject _AnimationRP;

    /// <summary>
    /// Normal sprites, with the flash variants below, swapped on the target icon by AnimationObject
    /// when a flying clone lands.
    /// </summary>
    public Sprite _SpriteGem;
    public Sprite _SpriteCoin;
    public Sprite _SpriteEventTicket;
    public Sprite _SpriteRP;

    public Sprite _SpriteGemFlash;
    public Sprite _SpriteCoinFlash;
    public Sprite _SpriteEventTicketFlash;
    public Sprite _SpriteRPFlash;

    /// <summary>
    /// False until Update has seen the profile initialised and done the first refresh. OnEnable
    /// resets it when online, so each enable refreshes again.
    /// </summary>
    bool mIsInitialised = false;

    public UiHome _RefUiHome;
    /// <summary>
    /// Parent for flying clones. Awake sets it, replacing any value assigned in the Inspector.
    /// </summary>
    public Transform _TransAnimationParent;
    public UiAnimation _RefUiAnimation;

    bool isZaprListenerAttached = false;
    bool isSSListenerAttached = false;

    /// <summary>
    /// Gem price shown on the energy popups and charged by both buy-with-gems handlers.
    /// </summary>
    int mPremiumCurrencyNeedToBuyFullEnergy = 3;
    /// <summary>
    /// Only displayed on the energy popup; GiveAdsRewardToUser adds 1 on its own.
    /// </summary>
    int mEnergyGetBuyAD = 1;

    /// <summary>
    /// Seconds AnimationETCount waits after starting the ticket count-up before it writes the final
    /// value and closes the pass.
    /// </summary>
    float mWait = 1;

    /// <summary>
    /// Floating "-N" labels used by AnimateCurrencyDeduction. They are hidden by fading their
    /// CanvasGroups.
    /// </summary>
    public GameObject _PremiumDeductionObj;
    public GameObject _GrindDeductionObj;
    public CanvasGroup _PremiumCanvasGrp;
    public CanvasGroup _GrindCanvasGrp;
    public Text _PremiumDeductionTxt;
    public Text _GrindDeductionTxt;

    #region HOME BUTTON
    public Button _BtnHome;
    #endregion

    /// <summary>
    /// Awake runs before Start, so the clone parent is set before any animation can spawn clones.
    /// It is the home screen's transform when linked, otherwise this bar's parent.
    /// </summary>
    private void Awake()
    {
        if (_RefUiHome != null){
            _TransAnimationParent = _RefUiHome.transform;
        } else {
            _TransAnimationParent = transform.parent;
        }
    }

    void Start ()
    {
        _ImageLevelBarBg.color = _ColorLevelBarBg;

        // Offline, neither OnEnable nor Update does its online work, so the bar gets no refreshes.
        // Zeros and the no-internet banner are shown instead.
        if (ProfileManager.Instance.IsGameOffline){
           ShowOfflineData();
        }
    }

    public void SetActiveStatusOfNoInternet(bool aStatus){
        _TopBarNoInternet.SetActive(false);
    }

    private void OnEnable()
    {
        // Resetting mIsInitialised makes Update refresh the bar once ProfileManager reports ready,
        // so values changed while disabled appear on return. This registration is paired with the
        // unregistration in OnDisable under the same offline check.
        if (!ProfileManager.Instance.IsGameOffline){
            _TopBarNoInternet.SetActive(false);
            mIsInitialised = false;
            ProfileManager.RegisterOnLevelupCallback(LeveupCallBack);
        }
    }

    /// <summary>
    /// Shows a "-N" label over the coin icon, the gem icon or both, slides it to local Y -70 and
    /// fades its CanvasGroup to 0 over 0.6 s. A shared clone of _ImageIntractable is shown while
    /// the tween runs. A destroyed Unity object compares equal to null, so a call made after
    /// completion instantiates a fresh clone. Example: AnimateCurrencyDeduction(false, true, 0, 3)
    /// shows "-3" by the gem.
    /// </summary>
    public void AnimateCurrencyDeduction(bool aIsGrind, bool aIsPremium, int aGrindDeductCnt, int aPremiumDeductCnt = 0){
        float distance = -70;
        float duration = 0.6f;

        if (aIsGrind)
        {
            if (_RefUiAnimation._ImageIntractableClone == null)
                _RefUiAnimation._ImageIntractableClone = Instantiate(_RefUiAnimation._ImageIntractable, transform.parent);

            _RefUiAnimation._ImageIntractableClone.SetActive(true);
            // The label is placed on the icon's parent in world space; the Y tween then moves it
            // in local space.
            _GrindDeductionObj.transform.position = IconCoin.transform.parent.transform.position;
            _GrindDeductionTxt.text = "-" + aGrindDeductCnt.ToString();
            _GrindCanvasGrp.alpha = 1;
            _GrindDeductionObj.SetActive(true);
            LeanTween.alphaCanvas(_GrindCanvasGrp, 0, duration);
            // Each tween's completion shows the new balance, puts the number back on the icon and
            // destroys the shared overlay. When both branches run, the first to finish removes it
            // for both.
            LeanTween.moveLocalY(_GrindDeductionObj, distance, duration).setOnComplete(()=>{
                _TextGrindCurrency.text = ProfileManager.Instance.GetCurrGrindCurrencyCnt().ToString();
                _GrindDeductionObj.SetActive(false);
                _GrindDeductionObj.transform.position = IconCoin.transform.parent.transform.position;
                _RefUiAnimation._ImageIntractableClone.SetActive(false);
                Destroy(_RefUiAnimation._ImageIntractableClone);
            });
        }
        if (aIsPremium)
        {
            if (_RefUiAnimation._ImageIntractableClone == null)
                _RefUiAnimation._ImageIntractableClone = Instantiate(_RefUiAnimation._ImageIntractable, transform.parent);

            _RefUiAnimation._ImageIntractableClone.SetActive(true);
            _PremiumDeductionObj.transform.position = IconGem.transform.parent.transform.position;
            _PremiumDeductionTxt.text = "-" + aPremiumDeductCnt.ToString();
            _PremiumCanvasGrp.alpha = 1;
            _PremiumDeductionObj.SetActive(true);
            LeanTween.alphaCanvas(_PremiumCanvasGrp, 0, duration);
            LeanTween.moveLocalY(_PremiumDeductionObj, distance, duration).setOnComplete(()=>
                                    {
                                        _TextPremiumCurrency.text = ProfileManager.Instance.GetCurrPremiumCurrencyCnt().ToString();
                                        _PremiumDeductionObj.SetActive(false);
                _PremiumDeductionObj.transform.position = IconGem.transform.parent.transform.position;
                                        _RefUiAnimation._ImageIntractableClone.SetActive(false);
                Destroy(_RefUiAnimation._ImageIntractableClone);
            });
        }
    }

    public void EnableHomeButton(bool aIsActive){
        _BtnHome.gameObject.SetActive(aIsActive);
    }

    public void EnableSettingButton(bool aIsActive){
        _BtnSetting.gameObject.SetActive(aIsActive);
    }
    #region OnEnergyValueChange
    /// <summary>
    /// Paints the energy segments and toggles the timer and the FULL label. The timer is hidden
    /// only at exactly max energy, and this method never shows it again. The FULL label depends
    /// only on owning the unlimited-energy item, not on the count.
    /// </summary>
    void _Energy_ValueChanged(int aValue){

        if (aValue== ProfileManager.Instance.GetMaxEnergy()){
            _TextEnergyTimer.gameObject.SetActive(false);
        }
        FillEnergyBarGreen(aValue);

        if (ProfileManager.Instance.IsInventoryHasItem(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForUnlimitedEnergy)){
             _TextEnergyFull.gameObject.SetActive(true);
            _TextEnergyFull.text = "FULL";
        }
        else{ 
            _TextEnergyFull.gameObject.SetActive(false);
        }
    }
    #endregion

    /// <summary>
    /// Zeros every counter and clears the level name. The bar images and energy segments keep their
    /// Inspector state.
    /// </summary>
    void ShowOfflineData(){
        _TopBarNoInternet.SetActive(true);

        _TextLevelXpReq.text = _TextLevelXp.text = _TextPremiumCurrency.text = _TextGrindCurrency.text 
                             = _TextEventTicket.text = _TextRP.text = _TextLevelNo.text = "0";

        _TextLevelName.text = string.Empty;
    }

    public void SetActiveStatusTopBar(bool aStatus){
        _TopBarNoInternet.SetActive(aStatus);
    }

    private void OnDisable()
    {
        if (!ProfileManager.Instance.IsGameOffline){
            ProfileManager.UnRegisterOnLevelupCallback(LeveupCallBack);
        }
    }

    #region On updating ticket
    /// <summary>
    /// Refreshes only for the event-ticket item id and ignores other credited items. The item's
    /// enum id is cast to int to compare it with the configured store id.
    /// </summary>
    void OnInventpryItemCreditSuccess(CallBacktype aType, InventoryItem aItem, string aTag)
    {
        if((int)aItem._ItemID==StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForEventTicket)
        {
            OnUserProfileDataUpdate();
        }
    }
    #endregion

   
    void OnProfileScoreUpdatedSuccessful(CallBacktype aType, string aTag)
    {
        OnUserProfileDataUpdate();
    }

    /// <summary>
    /// Refreshes only when the flag reports an actual change.
    /// </summary>
    void OnEnergyUpdated(bool aEnergyUpdated)
    {
        if (aEnergyUpdated)
        {
            OnUserProfileDataUpdate();
        }
    }

    /// <summary>
    /// Number of updates whose count-up pass has not finished. Each OnUserProfileDataUpdate adds
    /// one and UpdateScoreAnimationData removes one per pass. Example: three quick updates give 3.
    /// The running pass ends at 2 and restarts, then at 1 and restarts, then at 0 and clears
    /// _IsScoreAnimationRunning.
    /// </summary>
    int mUpdateScoreCount = 0;
    /// <summary>
    /// Entry point for each refresh. It seeds the ticket baseline on first use, writes current
    /// values and, with aIsAnimation, queues a ticket count-up. Passing false writes the final
    /// ticket count at once and makes it the baseline.
    /// </summary>
    public void OnUserProfileDataUpdate(bool aIsAnimation=true)
    {
        mUpdateScoreCount++;

        SetStartAnimationScore();
        SetScore(aIsAnimation);
    }
    /// <summary>
    /// Currencies, RP, level and energy are written straight from the profile; only the
    /// event-ticket text may lag behind.
    /// </summary>
    void SetScore(bool aIsAnimation)
    {
        _TextPremiumCurrency.text = ProfileManager.Instance.GetCurrPremiumCurrencyCnt().ToString();
        _TextGrindCurrency.text = ProfileManager.Instance.GetCurrGrindCurrencyCnt().ToString();
        _TextRP.text = ProfileManager.Instance.GetCurrRP().ToString();
        SetXPbar(ProfileManager.Instance.GetCurrLevel(), aIsAnimation);
        mCurrentEnergy = ProfileManager.Instance.GetCurrEnergy();
        _Energy_ValueChanged(mCurrentEnergy);

        int aEventTicket=ProfileManager.Instance.GetInventoryItemCount(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForEventTicket);
        if (aEventTicket> 0)
        {
            // When animating an increase, the text keeps the last shown count so AnimationETCount
            // can count up from it. Example: baseline 5 and new count 8 show 5 now, then count to
            // 8. Otherwise the final count is shown and becomes the new baseline.
            if (aEventTicket > ProfileManager.Instance.pAnimateEventTicket&&aIsAnimation)
                _TextEventTicket.text = ProfileManager.Instance.pAnimateEventTicket.ToString();
            else
            {
                _TextEventTicket.text = aEventTicket.ToString();
                ProfileManager.Instance.pAnimateEventTicket = aEventTicket;
            }
        }
        else
        {
            // A count of zero or less shows 0 and resets the baseline, so a later gain animates
            // from 0.
            _TextEventTicket.text = "0";
            ProfileManager.Instance.pAnimateEventTicket = 0;
        }

        // The count-up runs one pass at a time; later updates wait in mUpdateScoreCount.
        if (aIsAnimation && !_IsScoreAnimationRunning)
        {
            StartCoroutine(StartScoreAnimation());
        }
    }
    void LeveupCallBack()
    {
        OnUserProfileDataUpdate();
    }
    /// <summary>
    /// Levels are 1-based while GetLevelUpInfo is 0-based, so entry level - 1 holds the current
    /// level's name and icon.
    /// </summary>
    void SetXPbar(int level,bool aIsAnimation)
    {
        _TextLevelNo.text = level.ToString();
        _TextLevelName.text = StaticGameData.Instance.GetLevelUpInfo(level - 1).pLevelName;
        SetLevelIcon(StaticGameData.Instance.GetLevelUpInfo(level - 1).pLevelIcon);
        FillXPBar(level, ProfileManager.Instance.GetCurrXp());
    }

    /// <summary>
    /// pUserXPRequired values are used as cumulative thresholds, so the bar shows progress inside
    /// the current level. Example: level 3, with entries 2 and 3 at 500 and 900 and 650 XP, gives
    /// mXPReq 400, mXPCurrent 150, fill 0.375 and the texts "150" and "/400". At the last level
    /// (level &gt;= entry count), mXPReq keeps its previous value, the bar object is hidden and the
    /// fill is left as it is.
    /// </summary>
    void FillXPBar(int level,int aXp)
    {
        if (level < StaticGameData.Instance.GetLevelUpInfoCount())
        {
            mXPReq = StaticGameData.Instance.GetLevelUpInfo(level).pUserXPRequired - StaticGameData.Instance.GetLevelUpInfo(level - 1).pUserXPRequired;
        }
        mXPCurrent = aXp - StaticGameData.Instance.GetLevelUpInfo(level - 1).pUserXPRequired;

        if (level < StaticGameData.Instance.GetLevelUpInfoCount())
        {
            _ImageLevelBar.fillAmount = GetLevelBar(mXPCurrent, mXPReq);
        }
        else
        {
            _LevelBar.SetActive(false);
        }
        var mySB = new System.Text.StringBuilder();
        mySB.Append("/");
        mySB.Append(mXPReq);
        _TextLevelXp.text = mXPCurrent.ToString();
        _TextLevelXpReq.text =mySB.ToString();
        // Keeps the background fill in step with the bar; SetRewardAnimation later moves it ahead
        // on its own.
        _ImageLevelBarBg.fillAmount = _ImageLevelBar.fillAmount;
    }

    /// <summary>
    /// Plain float ratio, e.g. 150 / 400 = 0.375. A zero denominator gives infinity or NaN rather
    /// than an exception.
    /// </summary>
    float GetLevelBar(float aCurrentLevelXP, float aNextLevelXP)
    {
        return aCurrentLevelXP / aNextLevelXP;
    }

    /// <summary>
    /// Maps the level tier to its sprite; an unlisted value leaves the current icon in place.
    /// </summary>
    void SetLevelIcon(LevelIconName aLevelIconName)
    {
        switch (aLevelIconName)
        {
            case LevelIconName.ROOKIE:
                _ImageLevelIcon.sprite = _LevelIconRookie;
                break;
            case LevelIconName.SEASONED:
                _ImageLevelIcon.sprite = _LevelIconSeasoned;
                break;
            case LevelIconName.PROFESSIONAL:
                _ImageLevelIcon.sprite = _LevelIconProfessional;
                break;
            case LevelIconName.CHAMPION:
                _ImageLevelIcon.sprite = _LevelIconChampion;
                break;
            case LevelIconName.MASTER:
                _ImageLevelIcon.sprite = _LevelIconMaster;
                break;
            case LevelIconName.LEGEND:
                _ImageLevelIcon.sprite = _LevelIconLegend;
                break;
            case LevelIconName.GODLIKE:
                _ImageLevelIcon.sprite = _LevelIconGodLike;
                break;
            default: break;
        }
    }
    #region [ENERGY SYSTEM]
    /// <summary>
    /// Handle ui state 
    /// </summary>
    /// <param name="aEnergy">A energy.</param>
    public void FillEnergyBarGray(int aEnergy)
    {
        // Steps aEnergy up from the caller's value to GetMaxEnergy() - 1 and greys those segments.
        // A value at or above max changes nothing.
        for (; aEnergy < ProfileManager.Instance.GetMaxEnergy(); aEnergy++)
        {
            _EnergyBarList[aEnergy].color = _ColorGray;
        }
    }

    /// <summary>
    /// Greens the first aEnergy segments and greys the rest. Example: max 5 and energy 2 give
    /// segments 0-1 green and 2-4 grey. aEnergy must not exceed the list's length.
    /// </summary>
    public void FillEnergyBarGreen(int aEnergy)
    {
        UnityEngine.Debug.LogError("ENERGY =" + aEnergy);
        for (int i = 0; i < aEnergy; i++)
        {
            _EnergyBarList[i].color = _ColorGreen;
        }

        if (aEnergy < ProfileManager.Instance.GetMaxEnergy())
        {
            FillEnergyBarGray(aEnergy);
        }
    }
    #endregion
    /// <summary>
    /// Disabling the button blocks further taps until the callback re-enables it. The callback
    /// fires when the press animation completes.
    /// </summary>
    public void OnAddEventTicket()
    {
        _BtnEventTicket.interactable = false;
        UiAnimationManager.Instance.RegisterAnimationCompleteEvent(OnEventTicket);
    }
    /// <summary>
    /// Unregisters itself before acting, the one-shot pattern most animation-complete handlers here
    /// follow.
    /// </summary>
    void OnEventTicket(GameObject gObject)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        _BtnEventTicket.interactable = true;
        _RefUiHome.OnClickStore();
    }

    /// <summary>
    /// Same flow as OnAddEventTicket for the coin button. All three currency buttons open the same
    /// store.
    /// </summary>
    public void OnAddGrindCurrency()
    {
        _BtnCoin.interactable = false;
        UiAnimationManager.Instance.RegisterAnimationCompleteEvent(OnGrindCurrency);
    }
    void OnGrindCurrency(GameObject gObject)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        _BtnCoin.interactable = true;
        _RefUiHome.OnClickStore();
    }

    public void OnAddPremiumCurrency()
    {
        _BtnGem.interactable = false;

        UiAnimationManager.Instance.RegisterAnimationCompleteEvent(OnPremiumCurrency);
    }
    void OnPremiumCurrency(GameObject gObject)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        _BtnGem.interactable = true;
        _RefUiHome.OnClickStore();
    }
    PlayerProfilePopup refPlayerProfilePopup;
    /// <summary>
    /// Opens the profile popup only while no reference is held; ResultPlayerProfilePopup hides it
    /// on result 0.
    /// </summary>
    public void OnProfile()
    {
        if (refPlayerProfilePopup == null)
        {
            refPlayerProfilePopup = UiScreenManager.pInstance.ShowPopup("PfPlayerProfilePopup", ResultPlayerProfilePopup) as PlayerProfilePopup;
        }
    }
    void ResultPlayerProfilePopup(int aResult)
    {
        if (aResult == 0)
        {
            refPlayerProfilePopup.Hide();
        }
    }
    SettingPopup refSettingPopup;
    UiDialog refUiDialog;
    /// <summary>
    /// Defers opening settings until the button animation ends; see the GameObject overload.
    /// </summary>
    public void OnSetting()
    {
        _BtnSetting.interactable = false;

        UiAnimationManager.Instance.RegisterAnimationCompleteEvent(OnSetting);
    }
    void OnSetting(GameObject gObject)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        _BtnSetting.interactable = true;
        // The settings popup opens only after the button animation completes. Its vibration
        // buttons show the saved vibration choice.
        refSettingPopup = UiScreenManager.pInstance.ShowPopup("PfSettingPopup", ResultSettingPopup) as SettingPopup;
        refSettingPopup.SetSwichCamerabutton(!VibrationSetting.Instance.isVibrationOn);
        refSettingPopup.SetInfo();
    }
    NoEnergyPopup refNoEnergyPopup;
    public void OnEnergy()
    {
        _BtnEnergy.interactable=false;
        UiAnimationManager.Instance.RegisterAnimationCompleteEvent(OnEnergy);
    }
    /// <summary>
    /// A full bar (or the unlimited energy item) only says so; otherwise the no-energy (empty bar) or
    /// buy-energy popup offers an ad or a refill for gems.
    /// </summary>
    void  OnEnergy(GameObject gObject)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        _BtnEnergy.interactable = true;
        if (mCurrentEnergy >= ProfileManager.Instance.GetMaxEnergy() || ProfileManager.Instance.IsInventoryHasItem(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForUnlimitedEnergy))
        {
            // The generic two-button dialog is relabelled as an info box: OK on button 0, with
            // button 1's parent hidden. ResultEnergyPopup closes it.
            refUiDialog = UiScreenManager.pInstance.ShowPopup("PfGenericPopup2Btn", ResultEnergyPopup, true, true);
            refUiDialog._TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_FULLENERGY_POPUP_TITLE.ToString();
            refUiDialog._TextBody.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_FULLENERGY_POPUP_INFO.ToString();
            refUiDialog._TextButton[0].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_OK.ToString();
            refUiDialog._TextButton[1].transform.parent.gameObject.SetActive(false);
            return;
        }
        NoEnergyPopup popup;
        // Both branches load the same prefab but send results to different handlers and keep
        // separate references, so each later Hide targets the right instance.
        if (mCurrentEnergy == 0)
        {
            popup = refNoEnergyPopup = UiScreenManager.pInstance.ShowPopup("PfNoEnergyPopup", ResultNoEnergyPopup, true, true) as NoEnergyPopup;
            popup._TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_NOENERGY_POPUP_TITLE.ToString();
            popup._TextBody.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_NOENERGY_POPUP_INFO.ToString();
        }
        else
        {
            popup = refBuyEnergyPopup = UiScreenManager.pInstance.ShowPopup("PfNoEnergyPopup", ResultBuyEnergyPopup, true, true) as NoEnergyPopup;
            popup._TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_BUYENERGY_POPUP_TITLE.ToString();
            popup._TextBody.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_BUYENERGY_POPUP_INFO.ToString();
        }
        // Labels: watch-ad on button 0, the gem price (3 by default) on button 1, the ad's energy
        // amount, and "full" for the gem refill.
        popup.FillEnergyBarGreen(mCurrentEnergy);
        popup._TextButton[0].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_WATCH_AD.ToString();
        popup._TextButton[1].text = mPremiumCurrencyNeedToBuyFullEnergy.ToString();
        popup._TextEnergyByWatchAd.text = mEnergyGetBuyAD.ToString();
        popup._TextEnergyByGems.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_FULL.ToString();
    }
    NoEnergyPopup refBuyEnergyPopup;
    CreditPopup refCreditPopup;

    /// <summary>
    /// While online, polls each frame until ProfileManager is initialised, then does the first
    /// refresh once. After that it does nothing until OnEnable clears mIsInitialised.
    /// </summary>
    private void Update()
    {
        if (!ProfileManager.Instance.IsGameOffline)
        {
            if (!mIsInitialised)
            {
                if (ProfileManager.Instance.IsInitizlized())
                {
                    mIsInitialised = true;
                    OnUserProfileDataUpdate();
                }
            }
        }
    }

    /// <summary>
    /// Settings result codes: 0 and 5 close the popup. Codes 1-4 lock its CanvasGroup and open
    /// credits, help, privacy or support mail after the press animation. Code 6 opens achievements,
    /// or signs in when not yet authenticated.
    /// </summary>
    void ResultSettingPopup(int aResult)
    {
        switch (aResult)
        {
            case 0:
                refSettingPopup.Hide();
                break;
            case 1:
                refSettingPopup._CanvasGroup.interactable = false;
                UiAnimationManager.Instance.RegisterAnimationCompleteEvent(OnSettingCredit);
                break;
            case 2:
                refSettingPopup._CanvasGroup.interactable = false;
                UiAnimationManager.Instance.RegisterAnimationCompleteEvent(OnSettingHelp);
                break;
            case 3:
                refSettingPopup._CanvasGroup.interactable = false;
                UiAnimationManager.Instance.RegisterAnimationCompleteEvent(OnSettingPrivacy);
                break;
            case 4:
                refSettingPopup._CanvasGroup.interactable = false;
                UiAnimationManager.Instance.RegisterAnimationCompleteEvent(OnSettingSupportMail);
                break;
            case 5:
                refSettingPopup.Hide();
                break;
            case 6:
                // Only NetVerified counts here, while the ad handlers also accept
                // PendingVerification.
                if(InternetReachabilityVerifier.Instance.status== InternetReachabilityVerifier.Status.NetVerified)
                {
                    if (JetFuel.GooglePlayGameServices.GameSocialAdapter.Instance.Authenicated)
                    {
                        JetFuel.GooglePlayGameServices.GameSocialAdapter.Instance.ShowAchievementsUI();
                    }
                    else
                    {
                        JetFuel.GooglePlayGameServices.GameSocialAdapter.Instance.Login();
                    }
                    
                }
                else
                {
                    ShowNoInternetPopup();
                }
                
                break;
        }
    }
    /// <summary>
    /// Re-enables the settings popup before stacking the credits popup over it.
    /// </summary>
    void OnSettingCredit(GameObject aObject)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        refSettingPopup._CanvasGroup.interactable = true;
        refCreditPopup = UiScreenManager.pInstance.ShowPopup("PfCreditPopup", ResultCreditPopup) as CreditPopup;

    }
    /// <summary>
    /// Credits close on result 1 only; other results are ignored.
    /// </summary>
    void ResultCreditPopup(int aResult)
    {
        if (aResult == 1)
        {
            refCreditPopup.Hide();

        }
    }
    UiDialog refHelpPopup;
    void OnSettingHelp(GameObject aObject)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        refSettingPopup._CanvasGroup.interactable = true;

            refHelpPopup = UiScreenManager.pInstance.ShowPopup("PfHelpPopup", ResultHelpPopup);
    }
    /// <summary>
    /// Help closes on result 1 only.
    /// </summary>
    void ResultHelpPopup(int aResult)
    {
        if (aResult == 1)
        {
            refHelpPopup.Hide();
        }
    }
    ExitCounterPopup refExitCounterPopup;
    /// <summary>
    /// Privacy and support mail both open the same exit prefab. The result field set on it (1 here,
    /// 2 for support mail) is what tells them apart.
    /// </summary>
    void OnSettingPrivacy(GameObject aObject)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        refSettingPopup._CanvasGroup.interactable = true;

        refExitCounterPopup = UiScreenManager.pInstance.ShowPopup("PfExitPopup") as ExitCounterPopup;
        refExitCounterPopup.result = 1;
    }
    void OnSettingSupportMail(GameObject aObject)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        refSettingPopup._CanvasGroup.interactable = true;
        refExitCounterPopup = UiScreenManager.pInstance.ShowPopup("PfExitPopup") as ExitCounterPopup;
        refExitCounterPopup.result = 2;
    }
    /// <summary>
    /// Only releases the press-animation lock; it opens nothing.
    /// </summary>
    void OnSettingRateUs(GameObject aObject)
    {
        refSettingPopup._CanvasGroup.interactable = true;
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();

    }

    #region [PopUpFunction]
    /// <summary>
    /// Only result 1 reacts, by waiting for its press animation; the GameObject overload then
    /// closes the dialog.
    /// </summary>
    void ResultEnergyPopup(int aResult)
    {
        switch (aResult)
        {
            case 1:
                UiAnimationManager.Instance.RegisterAnimationCompleteEvent(ResultEnergyPopup);
                break;
        }
    }

    /// <summary>
    /// Acts only when the finished animation belongs to button 0's parent. For any other object the
    /// callback stays registered.
    /// </summary>
    void ResultEnergyPopup(GameObject g)
    {
        if (refUiDialog._TextButton[0].transform.parent.gameObject == g)
        {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        refUiDialog.Hide();
           
        }

    }

    /// <summary>
    /// Codes: 3 closes, 1 watches an ad, 2 buys a refill with gems. The popup stays locked until
    /// the chosen handler runs.
    /// </summary>
    void ResultBuyEnergyPopup(int aResult)
    {
        switch (aResult)
        {
            case 3:
                refBuyEnergyPopup.Hide();
                break;
            case 1://Button1
                refBuyEnergyPopup._CanvasGroup.interactable = false;

                UiAnimationManager.Instance.RegisterAnimationCompleteEvent(WatchAdBuyEnergyPopup);
                break;
            case 2: //Button2

                refBuyEnergyPopup._CanvasGroup.interactable = false;
                UiAnimationManager.Instance.RegisterAnimationCompleteEvent(BuyEnergyWithGems);
                break;
        }
    }



    void WatchAdBuyEnergyPopup(GameObject g)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        refBuyEnergyPopup._CanvasGroup.interactable = true;

        // A pending verification counts as online here. Only a failed check shows the notice.
        // Ads are not served in this build: the player is told none is available.
        if (InternetReachabilityVerifier.Instance.status ==  InternetReachabilityVerifier.Status.NetVerified || InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.PendingVerification)
        {
            ShowNoAdsPopupiOS();
        }
        else
        {
            ShowNoInternetPopup();
        }
    }

    /// <summary>
    /// Thin wrappers that pause and resume all audio through SoundManager.
    /// </summary>
    void PauseMusicSuperSonic()
    {
        SoundManager.Instance.PauseAllAudio();
    }


    void ResumeMusicSuperSonic()
    {
      SoundManager.Instance.ResumeAllAudio();
    }


    /// <summary>
    /// Charges the gem price through ConsumePremiumCurrency. Only when it returns true is AddEnergy
    /// given _MaxEnergy, the bar refreshed and the popup closed. On false the popup stays open and
    /// unlocked.
    /// </summary>
    void BuyEnergyWithGems(GameObject g)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        refBuyEnergyPopup._CanvasGroup.interactable = true;
        if (ProfileManager.Instance.ConsumePremiumCurrency(mPremiumCurrencyNeedToBuyFullEnergy,true,true, CallBackConstants.TAG_ON_PRODUCT_PURCHASE_WALLET_CREDIT_DEBIT_SYNC))
        {
            ProfileManager.Instance.AddEnergy(StaticGameData.Instance.pGlobalDataInstance._MaxEnergy);
            OnUserProfileDataUpdate();
            refBuyEnergyPopup.Hide();
        }
    }

    /// <summary>
    /// Same codes and flow as ResultBuyEnergyPopup, for the popup opened at zero energy.
    /// </summary>
    void ResultNoEnergyPopup(int aResult)
    {
        switch (aResult)
        {
            case 3:
                refNoEnergyPopup.Hide();
                break;
            case 1://Button1
                refNoEnergyPopup._CanvasGroup.interactable = false;

                UiAnimationManager.Instance.RegisterAnimationCompleteEvent(WatchAdNoEnergyPopup);
                break;
            case 2: //Button2

                refNoEnergyPopup._CanvasGroup.interactable = false;
                UiAnimationManager.Instance.RegisterAnimationCompleteEvent(ByGemNoEnergyPopup);
                break;
        }
    }

    private void WatchAdNoEnergyPopup(GameObject g)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        refNoEnergyPopup._CanvasGroup.interactable = true;

        if (InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.NetVerified || InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.PendingVerification)
        {
            ShowNoAdsPopupiOS();
        }
        else
        {
            ShowNoInternetPopup();
        }

    }
    void ByGemNoEnergyPopup(GameObject g)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        refNoEnergyPopup._CanvasGroup.interactable = true;
        if (ProfileManager.Instance.ConsumePremiumCurrency(mPremiumCurrencyNeedToBuyFullEnergy, true, true, CallBackConstants.TAG_ON_PRODUCT_PURCHASE_WALLET_CREDIT_DEBIT_SYNC))
        {
            ProfileManager.Instance.AddEnergy(StaticGameData.Instance.pGlobalDataInstance._MaxEnergy);
            OnUserProfileDataUpdate();
            refNoEnergyPopup.Hide();
        }
    }

    void ResultNoGemPopup(int aResult)
    {
    }

    void CloseNoGemPopup(GameObject g)
    {
    }
    
    #endregion

    #region [ZAPR]
    /// <summary>
    /// Ad reward: adds one energy and closes refNoEnergyPopup, the zero-energy popup, after 0.5 s.
    /// Invoke finds the method by its string name, so renaming HideOnRewardRecieved without
    /// updating the string stops the popup closing.
    /// </summary>
    public void GiveAdsRewardToUser(string adNetworkName)
    {
        ProfileManager.Instance.AddEnergy(1);
        isZaprListenerAttached = false;
        Invoke("HideOnRewardRecieved", 0.5f);
    }
    void HideOnRewardRecieved()
    {
        refNoEnergyPopup.Hide();
    }
    #endregion
    #region [NO INTERNET POP UP]
    UiDialog refNoInternetPopup;
    /// <summary>
    /// Shows the brief no-internet notice with an error sound. The coroutine then fades and hides
    /// it.
    /// </summary>
    private void ShowNoInternetPopup()
    {
        refNoInternetPopup = UiScreenManager.pInstance.ShowPopup("PfNotInternetPopup", ResultNoInternetPopup,false,false);
        SoundManager.Instance.PlayUISound(SoundManager.UISOUND.INTERNET_ERROR, false, 1);
        refNoInternetPopup._TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_NO_INTERNETPOPUP_TITLE.ToString();

        StartCoroutine(HideNoInternetPopup());
    }

    
    void ResultNoInternetPopup(int aResult)
    {
    }

    /// <summary>
    /// Waits the same 2 s as the fade, so Hide runs once the notice is invisible.
    /// </summary>
    IEnumerator HideNoInternetPopup()
    {
        LeanTween.alphaCanvas(refNoInternetPopup._CanvasGroup, 0, 2);
        yield return new WaitForSeconds(2);
        refNoInternetPopup.Hide();
    }
    #endregion
    #region [NO ADS AVAILABLE POP UP]
    UiDialog refNoAdsPopupiOS;
    /// <summary>
    /// Same brief notice pattern for the no-ads message, shown to online players in place of an ad.
    /// </summary>
    private void ShowNoAdsPopupiOS()
    {
        refNoAdsPopupiOS = UiScreenManager.pInstance.ShowPopup("PfNotAdsPopupiOS", ResultNoAdsPopupiOS, false, true);
        refNoAdsPopupiOS._TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_NO_ADS_AVAILABLE.ToString();

        StartCoroutine(HideNoAdsPopupiOS());
    }


    void ResultNoAdsPopupiOS(int aResult)
    {
    }

    IEnumerator HideNoAdsPopupiOS()
    {
        LeanTween.alphaCanvas(refNoAdsPopupiOS._CanvasGroup, 0, 2);
        yield return new WaitForSeconds(2);
        refNoAdsPopupiOS.Hide();
    }
    #endregion


    #region AnimationCallBack

    /// <summary>
    /// XP progress within the current level. FillXPBar sets it and SetRewardAnimation reads it for
    /// the XP count-up.
    /// </summary>
    int mXPCurrent;
    int mXPReq;
    /// <summary>
    /// Target fill and per-step increment for XPBarAnimation.
    /// </summary>
    float mCurrentXPFillBar;
    float mfillMultiplier;
    /// <summary>
    /// Counts a reward up on its text over time seconds. For coins, gems and tickets the start is
    /// the profile's current count minus aAddValue, e.g. 120 coins after a gain of 20 counts from
    /// 100 to 120. CARD, ENERGY and RP do nothing.
    /// </summary>
    public void SetRewardAnimation(SetRewardType aSetRewardType, int aAddValue,float time)
    {
        switch (aSetRewardType)
        {
            case SetRewardType.CARD:
                break;
            case SetRewardType.GRINDCURRENCY:
                _TextGrindCurrency.gameObject.GetOrAddComponent<AnimateScore>().StartCount(ProfileManager.Instance.GetCurrGrindCurrencyCnt() - aAddValue, ProfileManager.Instance.GetCurrGrindCurrencyCnt(), AnimateScore.AnimateType.Incremental, time);
                break;
            case SetRewardType.PREMIUMCURRENCY:
                _TextPremiumCurrency.gameObject.GetOrAddComponent<AnimateScore>().StartCount(ProfileManager.Instance.GetCurrPremiumCurrencyCnt() - aAddValue, ProfileManager.Instance.GetCurrPremiumCurrencyCnt(), AnimateScore.AnimateType.Incremental, time);
                break;
            case SetRewardType.INVENTORY_ITEM:
                _TextEventTicket.gameObject.GetOrAddComponent<AnimateScore>().StartCount(ProfileManager.Instance.GetInventoryItemCount(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForEventTicket)-aAddValue, ProfileManager.Instance.GetInventoryItemCount(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForEventTicket), AnimateScore.AnimateType.Incremental, time);
                break;
            case SetRewardType.ENERGY:
                break;
            case SetRewardType.RP:
                break;
            case SetRewardType.XP:
                // XP counts from the in-level value. The background bar jumps to the target fill,
                // and the front bar grows toward it in 30 steps. Example: fill 0.2 and target 0.5
                // give steps of 0.01.
                _TextLevelXp.gameObject.GetOrAddComponent<AnimateScore>().StartCount(mXPCurrent, mXPCurrent + aAddValue, AnimateScore.AnimateType.Incremental, time);

                mCurrentXPFillBar = GetLevelBar(mXPCurrent + aAddValue, mXPReq);
                _ImageLevelBarBg.fillAmount = mCurrentXPFillBar;
                float newfill = mCurrentXPFillBar - _ImageLevelBar.fillAmount;
                mfillMultiplier = newfill / 30;
                StartCoroutine(XPBarAnimation());
                break;
            default: break;
        }       
    }
    /// <summary>
    /// Adds one step, waits about 0.01 s (at least a frame) and restarts itself while below the
    /// target. The last step can overshoot the target slightly.
    /// </summary>
    IEnumerator XPBarAnimation()
    {
        _ImageLevelBar.fillAmount += mfillMultiplier;
        yield return new WaitForSeconds(0.01f);
        if (_ImageLevelBar.fillAmount < mCurrentXPFillBar)
        {
            StartCoroutine(XPBarAnimation());
        }
    }
    /// <summary>
    /// True while a count-up pass runs; SetScore starts a new pass only when it is false.
    /// </summary>
    public bool _IsScoreAnimationRunning = false;
    /// <summary>
    /// On the first refresh since _FirstValueAnimateCurrency was cleared, the ticket baseline is
    /// set to the current count, so tickets already owned are not animated from zero.
    /// </summary>
    void SetStartAnimationScore()
    {
        if (!ProfileManager.Instance._FirstValueAnimateCurrency)
        {
            ProfileManager.Instance._FirstValueAnimateCurrency = true;
            ProfileManager.Instance.pAnimateEventTicket = ProfileManager.Instance.GetInventoryItemCount(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForEventTicket);
        }
    }
    /// <summary>
    /// Runs one pass. The first branch is reached only if the flag was cleared after
    /// OnUserProfileDataUpdate seeded it; it reseeds and ends without marking a pass running or
    /// touching mUpdateScoreCount. Otherwise it marks the pass running and waits for the home
    /// screen's level-up flow to end.
    /// </summary>
    IEnumerator StartScoreAnimation()
    {

        if (!ProfileManager.Instance._FirstValueAnimateCurrency)
        {
            SetStartAnimationScore();
            yield return new WaitForEndOfFrame();
        }
        else
        {
            _IsScoreAnimationRunning = true;

            yield return new WaitUntil(()=> !_RefUiHome.pIsLevelUpInProgress);
            StartCoroutine(AnimationRPCount());
        }
    }

    /// <summary>
    /// Gain still to animate; positive only when the inventory holds more than the shown baseline.
    /// </summary>
    int CountAnimateScore(int afinalScore, int aCurrentScore)
    {
        return afinalScore - aCurrentScore;
    }
    /// <summary>
    /// RP, coins and gems are written as they are by SetScore; the pass goes on to the event tickets.
    /// </summary>
    IEnumerator AnimationRPCount()
    {
        // WaitForSeconds(0) still defers the ticket step to a later frame.
        yield return new WaitForSeconds(0);
        StartCoroutine(AnimationETCount(0));
    }
    /// <summary>
    /// Counts tickets from the shown baseline to the inventory count when they rose. After mWait
    /// seconds it commits the final value as text and baseline, then closes the pass. With no rise
    /// it closes the pass at once.
    /// </summary>
    IEnumerator AnimationETCount(float aWait)
    {
        yield return new WaitForSeconds(aWait);
        int finalET = ProfileManager.Instance.GetInventoryItemCount(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForEventTicket);
        if (CountAnimateScore(finalET, ProfileManager.Instance.pAnimateEventTicket) > 0)
        {
            StartCoroutine(TextAnimation(_TextEventTicket, ProfileManager.Instance.pAnimateEventTicket, finalET, AnimateScore.AnimateType.Incremental, _AnimationTicket, IconEventTicket, _SpriteEventTicket, _SpriteEventTicketFlash));
            yield return new WaitForSeconds(mWait);
            ProfileManager.Instance.pAnimateEventTicket = finalET;
            _TextEventTicket.text = finalET.ToString();
            UpdateScoreAnimationData();
        }
        else
            UpdateScoreAnimationData();
       
    }
   
    /// <summary>
    /// Closes a pass by removing its queued update. It then starts another pass for updates that
    /// arrived meanwhile, or clears the running flag.
    /// </summary>
    void UpdateScoreAnimationData()
    {

        if (mUpdateScoreCount > 0)
        {
            mUpdateScoreCount--;
        }
        if (mUpdateScoreCount > 0)
        {
            StartCoroutine(StartScoreAnimation());
        }
        else
        {
            _IsScoreAnimationRunning = false;
        }
    }
    /// <summary>
    /// Runs the text count and spawns flying clones 0.1 s apart. Gains of 10 or more take 1 s with
    /// 8 clones. Smaller gains take gain x 0.1 s with one clone, e.g. 4 gives 0.4 s, and (int)0.4 =
    /// 0 is raised to 1. A negative start is clamped to 0 first.
    /// </summary>
    IEnumerator TextAnimation(Text aText, int aCurrentscore, int aFinalScore, AnimateScore.AnimateType aAnimationType, GameObject aObjectClone, GameObject aIcon, Sprite aSprite, Sprite aSpriteFlash)
    {
        if (aCurrentscore < 0)
        {
            aCurrentscore = 0;
        }

        float time = aFinalScore - aCurrentscore;
        int count = 0;
        if (time >= 10)
        {
            time = 1;
            count = 8;
        }
        else
        {
            time *= 0.1f;
            count = (int)(time);

            if (count == 0)
            {
                count = 1;
            }
        }
        aText.gameObject.GetOrAddComponent<AnimateScore>().StartCount(aCurrentscore, aFinalScore, AnimateScore.AnimateType.Incremental, time);

        for (int i = 0; i < count; i++)
        {
            InitiateAnimateObject(aObjectClone, aIcon, time: time, aCount: count, aSprite: aSprite, aSpriteFlash: aSpriteFlash);
            yield return new WaitForSeconds(0.1f);
        }

    }

   
    /// <summary>
    /// Clones the template under _TransAnimationParent at 0.8 scale, moves it 80 units down in
    /// local Y and hands it to AnimationObject.
    /// </summary>
    GameObject InitiateAnimateObject(GameObject aObjectClone, GameObject aIcon, float time, int aCount, Sprite aSprite, Sprite aSpriteFlash)
    {
       
        GameObject refClone = Instantiate(aObjectClone, _TransAnimationParent);
        refClone.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        RectTransform rect = refClone.GetComponent<RectTransform>();
        LeanTween.moveLocalY(refClone, rect.localPosition.y - 80, 0.01f);
        StartCoroutine(AnimationObject(refClone,aIcon, time, aCount, aSprite, aSpriteFlash));
        return refClone;
    }
    /// <summary>
    /// Chains tweens on the clone: a brief pop to 1.5, a small dip, then a fast 90-unit rise, after
    /// which the clone is destroyed and the target icon pulses. The icon's share of the time, time
    /// / aCount, is split in halves. It scales to 1.2 and swaps to the flash sprite, then scales
    /// back and restores the normal sprite. Example: 1 s over 8 clones gives halves of 0.0625 s.
    /// </summary>
    IEnumerator AnimationObject(GameObject aObjectClone,GameObject aObject, float time, int aCount, Sprite aSprite, Sprite aSpriteFlash)
    {
        yield return new WaitForSeconds(0);
        time = time / aCount;
        RectTransform rect = aObjectClone.GetComponent<RectTransform>();
        LeanTween.scale(aObjectClone, new Vector2(1.1f, 1.1f), 0).setOnComplete( ()=>{
            LeanTween.scale(aObjectClone, new Vector2(1.5f, 1.5f), 0).setDelay(0.01f);
            LeanTween.moveLocalY(aObjectClone, rect.localPosition.y - 10, 0.01f).setOnComplete(()=>{
                LeanTween.scale(aObjectClone, new Vector2(1.0f, 1.0f), 0).setDelay(0.1f);
                LeanTween.moveLocalY(aObjectClone, rect.localPosition.y + 90, 0.02f).setOnComplete( ()=>{
                    Destroy(aObjectClone);
                    LeanTween.scale(aObject, new Vector2(1.2f, 1.2f), time / 2).setOnComplete( ()=>{
                        aObject.transform.GetComponent<Image>().sprite = aSpriteFlash;
                        LeanTween.scale(aObject, new Vector2(1.0f, 1.0f), time / 2);
                        LeanTween.delayedCall(aObject, time / 2, () =>
                        {
                            aObject.transform.GetComponent<Image>().sprite = aSprite;
                        });
                    });
                });
            });
        });
    }

    #endregion

}
