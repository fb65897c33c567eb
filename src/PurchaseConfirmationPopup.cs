/*
 * Sets up a purchase confirmation dialog. SetIcon assigns localization terms to the title, body
 * and both buttons. It then creates one currency icon under _ParentIcon for each nonzero amount,
 * in the order gems, coins, event tickets. Each icon gets the shared background colour, its amount
 * and its reward type.
 */
using UnityEngine;
using I2.Loc;

public class PurchaseConfirmationPopup : ss.UiDialog {

	public GameObject _PfIconCurrency;

	public GameObject _ParentIcon;

	public Color _ImageBgColor = new Color(25f / 255f, 40f / 255f, 90f / 255f, 1f);

	public void SetIcon (LocalizationKey aKeyTitle, LocalizationKey aKeyInfo, LocalizationKey aKeyBtn1, LocalizationKey aKeyBtn2, int aGem, int aEventTickets, int aCoin,
		bool aIsAvailableGemPanel = false, bool aIsFrmCricketerScreen = false)
	{
		// The gem panel is only ever switched on here, never off.
		if (aIsAvailableGemPanel)
			_GemAvailablePanel.SetActive (true);

        // Each text gets an I2 Localize component, reusing one if present, and its term is set
        // from the key's enum name.
        _TextTitle.gameObject.GetOrAddComponent<Localize>().Term = aKeyTitle.ToString();
        _TextButton [0].gameObject.GetOrAddComponent<Localize>().Term = aKeyBtn1.ToString();
        _TextButton [1].gameObject.GetOrAddComponent<Localize>().Term = aKeyBtn2.ToString();
        _TextBody.gameObject.GetOrAddComponent<Localize>().Term = aKeyInfo.ToString();

		// Only the gem icon receives the cricketer-screen flag; coin and ticket icons always pass
		// false.
		if (aGem != 0)
		{
			GameObject lGemIcon = GameObject.Instantiate (_PfIconCurrency, _ParentIcon.transform);
			lGemIcon.GetComponent<EventRewards> ().SetInfo (_ImageBgColor, aGem, RewardTypeEnum.ePremium , null , aIsFrmCricketerScreen);
		}

		if (aCoin != 0)
		{
			GameObject lGemIcon = GameObject.Instantiate (_PfIconCurrency, _ParentIcon.transform);
			lGemIcon.GetComponent<EventRewards> ().SetInfo (_ImageBgColor, aCoin, RewardTypeEnum.eGrind,null , false);
		}
		if (aEventTickets != 0)
		{
			GameObject lGemIcon = GameObject.Instantiate (_PfIconCurrency, _ParentIcon.transform);
			lGemIcon.GetComponent<EventRewards> ().SetInfo (_ImageBgColor, aEventTickets, RewardTypeEnum.eTickets , null ,false);

		}
    }
}
