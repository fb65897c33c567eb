/*
 * Shows a rank label and up to four reward views cloned from one prefab. SetRewards clones the
 * views on its first call, hides them all, then fills and reveals one view per reward block, in
 * list order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RewardBlockPanel : MonoBehaviour
{
    public Text _TextRank;
    public GameObject _ParentRewards;
    public GameObject _PfCurrency;
    public List<EventRewards> mEventRewardsList = new List<EventRewards>();
    // The background colour of each reward view.
    public Color ColorBlock = new Color(25f / 255f, 40f / 255f, 90f / 255f, 1f);

    /// <summary>
    /// Number of views cloned and hidden; reward i is written to view i.
    /// </summary>
    int mMaxBlock = 4;

    public void SetRewards(List<RewardBlock> aRewardBlock)
    {
        // An empty list means the views have not been cloned yet, so cloning runs once per panel.
        if (mEventRewardsList.Count <= 0)
        {
            CreateClone();
        }

        // Hiding every view first removes views left over from a longer previous reward list.
        HideBlock();
        if (aRewardBlock != null)
        {
            for (int i = 0; i < aRewardBlock.Count; i++)
            {
                UpdateRewardData(mEventRewardsList[i], aRewardBlock[i]._Value, aRewardBlock[i]._Type, aRewardBlock[i]);
            }
        }
    }

    public void SetRank(string aRank)
    {
        _TextRank.text = aRank;
    }

    void HideBlock()
    {
        for (int i = 0; i < mMaxBlock; i++)
        {
            mEventRewardsList[i].gameObject.SetActive(false);
        }
    }

    void CreateClone()
    {
        for (int i = 0; i < mMaxBlock; i++)
        {
            GameObject lObj = GameObject.Instantiate(_PfCurrency, _ParentRewards.transform) as GameObject;
            mEventRewardsList.Add(lObj.GetComponent<EventRewards>());
        }
    }

    void UpdateRewardData(EventRewards aObj, int aValue, RewardTypeEnum aRewardTypeEnum, RewardBlock aRewardBlock)
    {
        aObj.SetInfo(ColorBlock, aValue, aRewardTypeEnum, aRewardBlock);
        aObj.gameObject.SetActive(true);
    }
}
