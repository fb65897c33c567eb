using UnityEngine;
using UnityEngine.UI;
using ss;

/// <summary>
/// One selection-table row. SetRow fills the name, batting power and id and shows one role icon;
/// SetColor later tints the row and re-adds the striker star to the stored name.
/// </summary>
public class UIBatsmanSelectionTableRow : MonoBehaviour
{
    public Text _Name;
    public Text _BattingPower;
    public Image _Batsman;
    public Image _Bowller;
    public Image _WicketKeeper;
    public Image _AllRounder;
    public int _RowId;

    /// <summary>
    /// Kept so SetColor can rebuild the label with or without '*' without the caller passing the
    /// name again.
    /// </summary>
    private string mName;

    public void SetRow(int aRowId, Cricketer.Mode aType, string aName, string aPower, bool aIsStriker)
    {
        mName = aName;
        _BattingPower.text = aPower;
        _RowId = aRowId;
        _Name.text = mName + (aIsStriker ? "*" : string.Empty);

        // All four role icons are hidden first, so a reused row shows at most one; a mode outside
        // these four shows none.
        _Batsman.gameObject.SetActive(false);
        _Bowller.gameObject.SetActive(false);
        _WicketKeeper.gameObject.SetActive(false);
        _AllRounder.gameObject.SetActive(false);
        switch (aType)
        {
            case Cricketer.Mode.BATSMAN:
                _Batsman.gameObject.SetActive(true);
                break;
            case Cricketer.Mode.BOWLER:
                _Bowller.gameObject.SetActive(true);
                break;
            case Cricketer.Mode.WICKET_KEEPER:
                _WicketKeeper.gameObject.SetActive(true);
                break;
            case Cricketer.Mode.ALL_ROUNDER:
                _AllRounder.gameObject.SetActive(true);
                break;
        }
    }

    public void SetColor(Color aColor, bool aIsStriker)
    {
        // Tints the Images on the parents of the name and power texts, not an Image on the row
        // object.
        _Name.transform.parent.GetComponent<Image>().color = aColor;
        _BattingPower.transform.parent.GetComponent<Image>().color = aColor;
        _Name.text = mName + (aIsStriker ? "*" : string.Empty);
        return;
    }
}
