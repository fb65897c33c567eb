using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using ss;

/// <summary>
/// The player cards tab (screen 9): the owned cards, then the others in the order they can be had,
/// each with its price, rarity and badges; a card opens in the store popup.
/// </summary>
public class UiPlayerCards : UiOverlayScreen
{
    public UIStoreSingleProduct _PfCard;
    public Text _PfHeader;
    public Transform _Content;

    protected override void Awake()
    {
        base.Awake();
        mID = UiScreenID.SCREEN_PLAYERCARDS;
    }

    public override void Show()
    {
        base.Show();
        Refresh();
    }

    private void Refresh()
    {
        foreach (Transform child in _Content)
        {
            Destroy(child.gameObject);
        }
        AddCards(LocalizationKey.KEY_STORE_OWNED, ProfileManager.Instance.GetOwnedCricketerCards());
        AddCards(LocalizationKey.KEY_STORE_NOT_OWNED, ProfileManager.Instance.GetNotOwnedCricketerCards());
    }

    private void AddCards(LocalizationKey aHeader, CricketerCard[] aCards)
    {
        Text header = Instantiate(_PfHeader, _Content);
        header.name = aHeader.ToString();
        header.gameObject.GetOrAddComponent<Localize>().Term = aHeader.ToString();
        foreach (CricketerCard card in aCards)
        {
            UIStoreSingleProduct tile = Instantiate(_PfCard, _Content);
            tile.name = card.pProduct._ProductId.ToString();
            tile.SetProduct(card.pProduct);
            tile._TextInfo.text += "  " + card.GetRarity() + (card.pIsBadgeNewCardShowing ? "  NEW" : string.Empty)
                + (card.pIsBadgeAvailableForPurchase ? "  AVAILABLE" : string.Empty);
            tile.OnPurchased = Refresh;
            // Tapping a card sees its new-card badge and opens it.
            tile.gameObject.AddComponent<Button>().onClick.AddListener(() =>
            {
                card.pIsBadgeNewCardShowing = false;
                tile.OnClickProduct();
            });
        }
    }
}
