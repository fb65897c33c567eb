/*
 * Fills one reward row: SetInfo sets the background tint and an "x"-prefixed amount, then SetIcon
 * picks the icon by reward type and may replace the label text. For card rewards, SetIcon goes
 * through SetCardIcon to choose the icon by rarity. Each call overwrites only what its branch
 * touches, so a sprite or text colour from an earlier call stays when a branch leaves it alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventRewards : MonoBehaviour
{

    public Image _ImageBG;
    public Image _ImageIcon;
    public Text _TextValue;
    public Sprite _SpriteGem;
    public Sprite _SpriteCoin;
    public Sprite _SpriteXP;
    public Sprite _SpriteRP;
    public Sprite _SpriteEventTicket;
    public Sprite _SpriteEnergy;
    
    public Sprite _SpriteCardCommon;
    public Sprite _SpriteCardUnCommon;
    public Sprite _SpriteCardLegend;
    public Sprite _SpriteCardRare;



    /// <summary>
    /// aValue is shown as the amount, but for eCricketerCard it is read as a store id; aRewardBlock
    /// is only read for ePhysicalReward.
    /// </summary>
    public void SetInfo(Color _aBgColor, int aValue, RewardTypeEnum aRewardTypeEnum, RewardBlock? aRewardBlock = null, bool aIsFrmCricketerScreen = false)
    {
        _ImageBG.color = _aBgColor;
        _TextValue.text = "x" + aValue;
        // Other reward types keep whatever text colour the label already had.
        if(aRewardTypeEnum == RewardTypeEnum.ePremium)
        {
            if (aIsFrmCricketerScreen)
            {
                _TextValue.color = Color.red;
            }
            else
            {
                _TextValue.color = Color.white;
            }
        }
        SetIcon(aRewardTypeEnum, aValue, aRewardBlock);
    }

    private void SetIcon(RewardTypeEnum aRewardTypeEnum, int aValue, RewardBlock? aRewardBlock = null)
    {
        switch (aRewardTypeEnum)
        {
            case RewardTypeEnum.ePremium:
                _ImageIcon.sprite = _SpriteGem;
                break;
            case RewardTypeEnum.eGrind:
                _ImageIcon.sprite = _SpriteCoin;
                break;
            case RewardTypeEnum.eTickets:
                _ImageIcon.sprite = _SpriteEventTicket;
                break;
            case RewardTypeEnum.eXp:
                _ImageIcon.sprite = _SpriteXP;
                break;
            case RewardTypeEnum.eCricketerCard:
                CricketerCard aCricketerCard;
                // If no card matches the store id, the icon and the "x" amount are left unchanged.
                if (ProfileManager.Instance.TryGetCrickterCardInfoBasedOnStoreId(aValue, out aCricketerCard))
                {
                    SetCardIcon(aCricketerCard.GetRarity());
                    _TextValue.text = aCricketerCard.pCricketer._Name;
                }
                break;
            case RewardTypeEnum.ePhysicalReward:
                // ePhysicalReward needs aRewardBlock, since reading Value on a null block throws
                // InvalidOperationException.
                RewardBlock aReward = aRewardBlock.Value;
                // The sprite is loaded from a Resources path under Event/, and the label then
                // shows the block's _Value with no "x" prefix.
                _ImageIcon.sprite = Resources.Load<Sprite>("Event/" + aReward._PhysicalRewUrl);
                _TextValue.text = aReward._Value + "";
                break;
            default:
                break;
        }
    }

    private void SetCardIcon(Cricketer.Rarity aRarity)
    {
        switch (aRarity)
        {
            case Cricketer.Rarity.COMMON:
                _ImageIcon.sprite = _SpriteCardCommon;
                break;
            case Cricketer.Rarity.UNCOMMON:
                _ImageIcon.sprite = _SpriteCardUnCommon;
                break;
            case Cricketer.Rarity.RARE:
                _ImageIcon.sprite = _SpriteCardRare;
                break;
            case Cricketer.Rarity.LEGENDARY:
                _ImageIcon.sprite = _SpriteCardLegend;
                break;
            // Rarities outside the four listed leave the previous icon.
            default:
                break;
        }
    }

}
