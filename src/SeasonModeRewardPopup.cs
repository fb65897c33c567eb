/*
 * Reward dialog that sets its header from the reward kind and creates one block per reward entry
 * under the holder. It keeps those blocks so that GetImageGO can later return the image object for
 * a given reward type.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ss;

public class SeasonModeRewardPopup : UiDialog
{
    public Text _HeaderText;
    public Text _ClaimText;
    public Text _YouEarnedText;

    public GameObject _SeasonRewardBlock;
    public Transform _SeasonRewardBlockHolder;
    public Image _RewardImg;

    public Sprite _RewardCoinSprite;
    public Sprite _RewardGemsSprite;

    //for block
    public Sprite _XpSprite;
    public Sprite _CoinSprite;
    public Sprite _GemsSprite;

    List<PfSeasonRewardBlock> blockList = new List<PfSeasonRewardBlock>();
    private void SetConstantText()
    {
        _YouEarnedText.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_YOU_EARNED.ToString());
        _ClaimText.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_TAP_TO_CLAIM.ToString());
    }
    public void CloneRewardBlock(List<RewardBlock> aRewardBlockList,UISeasonModeFixture.RewardFor aRewardFor)
    {
        // Reward kinds other than match and milestone leave the header text unchanged.
        switch (aRewardFor)
        {
            case UISeasonModeFixture.RewardFor.eMatchReward:
                _HeaderText.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_MATCH_REWARD.ToString());
                break;
            case UISeasonModeFixture.RewardFor.eMileStoneReward:
                _HeaderText.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_MILESTONE_REWARD.ToString());
                break;
        }

        // Clearing the list only drops the references; blocks created by an earlier call stay
        // under the holder.
        blockList.Clear();
        for (int i=0;i< aRewardBlockList.Count;i++)
        {
            PfSeasonRewardBlock currBlock= Instantiate(_SeasonRewardBlock, _SeasonRewardBlockHolder).GetComponent<PfSeasonRewardBlock>();
            // The large reward image follows the last grind or premium entry, e.g. [grind,
            // premium] ends on the gem sprite. XP entries leave it alone. An entry of any other
            // type still adds a block, but without data set.
            switch (aRewardBlockList[i]._Type)
            {
                case (RewardTypeEnum.eXp):
                    currBlock.SetData(_XpSprite, aRewardBlockList[i]._Value, RewardTypeEnum.eXp);
                    break;
                case (RewardTypeEnum.eGrind):
                    currBlock.SetData(_CoinSprite, aRewardBlockList[i]._Value, RewardTypeEnum.eGrind);
                    _RewardImg.sprite = _RewardCoinSprite;
                break;
                case (RewardTypeEnum.ePremium):
                    currBlock.SetData(_GemsSprite, aRewardBlockList[i]._Value, RewardTypeEnum.ePremium);
                    _RewardImg.sprite = _RewardGemsSprite;
                    break;
            }
            blockList.Add(currBlock);
        }
    }
    /// <summary>
    /// Returns the image object of the first block whose type matches, or null when none does.
    /// </summary>
    public GameObject GetImageGO (RewardTypeEnum type)
    {
        GameObject currGameObject=null;
        for (int i = 0; i < blockList.Count; i++)
        {
            if (blockList[i].GetRewardType() == type)
            {
                currGameObject = blockList[i].GetImgGO();
                break;
            }
        }
        return currGameObject;
    }
}
