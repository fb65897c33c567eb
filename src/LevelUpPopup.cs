/*
 * Runs the level-up dialog. SetInfo fills the level number, name, set number and gem reward from
 * the level table and picks the matching rank icon, while the Continue button stays hidden.
 * PlayItemAnimationForUITopBar then borrows the home screen's top bar, reparenting it into this
 * popup, and starts its reward animation. When that animation reports completion, the top bar
 * returns to its old parent and sibling slot and Continue appears. Awake separately blocks clicks
 * on Continue for its first second.
 */
using System.Collections;
using I2.Loc;
using ss;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpPopup : UiDialog
{
	public Text _TextLevelNo;

	public Text _TextLevelName;

	public Text _TextYouEarned;

	public Text _TextSetId;

	public Text _TextSet;

	public Text _TextUnlock;

	public Text _TextEnergyFull;

	public Text _TextGems;

	public Button _BtnContinue;

	public Image _ImageLevelIcon;

	public Sprite _LevelIconRookie;

	public Sprite _LevelIconSeasoned;

	public Sprite _LevelIconProfessional;

	public Sprite _LevelIconChampion;

	public Sprite _LevelIconMaster;

	public Sprite _LevelIconLegend;

	public Sprite _LevelIconGodLike;

	public GameObject _ObjGemIcon;

	public GameObject _ObjEnergyIcon;

	public Transform _IntractibleImg;

	/// <summary>
	/// Set by PlayItemAnimationForUITopBar and read in animationCompeleted to hand the borrowed top
	/// bar back.
	/// </summary>
	private UiHome mRefUiHOme;

	/// <summary>
	/// The top bar's index among its original siblings, restored so its order under UiHome is
	/// unchanged.
	/// </summary>
	private int mLastSiblingIndex;

	private GameObject mParentAnimation;

	public void SetInfo(int aLevel)
	{
		SoundManager.Instance.PlayUISound(SoundManager.UISOUND.LEVEL_UP, false, 1f);
		_BtnContinue.gameObject.SetActive(false);
		_TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_LEVELUP_TITLE.ToString();
		_TextBody.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_CONGRATULATIONS.ToString();
		_TextLevelNo.text = aLevel.ToString();
		// The level table is zero-based, so level n reads entry n - 1; for example, level 1 reads
		// entry 0.
		_TextLevelName.text = StaticGameData.Instance.GetLevelUpInfo(aLevel - 1).pLevelName.ToString();
		_TextSetId.text = ProfileManager.Instance.pUserData.pSet.ToString();
		_TextEnergyFull.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_ENERGY_FULL.ToString();
		_TextYouEarned.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_YOU_EARNED.ToString();
		_TextSet.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_SET.ToString();
		_TextUnlock.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_UNLOCKED.ToString();
		_TextGems.text = StaticGameData.Instance.GetLevelUpInfo(aLevel - 1).pPremiumCurrency.ToString();
		SetLevelIcon(StaticGameData.Instance.GetLevelUpInfo(aLevel - 1).pLevelIcon);
	}

	public void SetLevelIcon(LevelIconName aLevelIconName)
	{
		// An icon name with no case here leaves the current sprite in place.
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
		}
	}

	private void Awake()
	{
		// Interactable and active are separate: Awake only blocks clicks for one second, while
		// visibility comes from SetInfo and animationCompeleted.
		_BtnContinue.interactable = false;
		StartCoroutine(EnableContinue());
	}

	private IEnumerator EnableContinue()
	{
		yield return new WaitForSeconds(1f);
		_BtnContinue.interactable = true;
	}

	public void PlayItemAnimationForUITopBar(UiHome aRefUiHOme)
	{
		mRefUiHOme = aRefUiHOme;
		mLastSiblingIndex = aRefUiHOme._RefUiTopBar.transform.GetSiblingIndex();
		aRefUiHOme._RefUiTopBar.transform.SetParent(base.transform);
		// The bar takes _IntractibleImg's sibling index, which pushes that image one place later,
		// so the image is drawn over the bar.
		aRefUiHOme._RefUiTopBar.transform.SetSiblingIndex(_IntractibleImg.GetSiblingIndex());
		// The level's gems and a full energy bar fly from the popup to the top bar; the popup's level
		// is the profile's set count (see UiHome.ShowLevelUpPopup).
		int maxEnergy = ProfileManager.Instance.GetMaxEnergy();
		UiAnimation refUiAnimation = aRefUiHOme._RefUiTopBar._RefUiAnimation;
		// The handler is added before the animation starts and removed in animationCompeleted, so
		// it runs once per call.
		refUiAnimation.UIAnimationCompleted += animationCompeleted;
		int gems = StaticGameData.Instance.GetLevelUpInfo(ProfileManager.Instance.pUserData.pSet - 1).pPremiumCurrency;
		refUiAnimation.StartAnimationScoreValue(0, 0, 0, gems, 0, maxEnergy, 0, null, null, null, _ObjGemIcon, null, _ObjEnergyIcon);
	}

	private void animationCompeleted()
	{
		UiAnimation refUiAnimation = mRefUiHOme._RefUiTopBar._RefUiAnimation;
		refUiAnimation.UIAnimationCompleted -= animationCompeleted;
		mRefUiHOme._RefUiTopBar.transform.SetParent(mRefUiHOme.transform);
		mRefUiHOme._RefUiTopBar.transform.SetSiblingIndex(mLastSiblingIndex);
		_BtnContinue.gameObject.SetActive(true);
	}
}
