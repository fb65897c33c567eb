/*
 * Shows one season reward as a sprite and a formatted count, and keeps its reward type and image
 * object for callers to query later.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;


public class PfSeasonRewardBlock : MonoBehaviour
{

    public Image _RewardImg;

    public Text _RewardCount;

    RewardTypeEnum mType;

    public void SetData(Sprite aRewardSprite, int aRewardCount, RewardTypeEnum aType)
    {
        _RewardImg.sprite = aRewardSprite;
        _RewardCount.text = GenericFunctionHolder.NumberFormatter(aRewardCount);
        mType = aType;
    }

    public GameObject GetImgGO()
    {
        return _RewardImg.gameObject;
    }

    public RewardTypeEnum GetRewardType()
    {
        return mType;
    }
}
