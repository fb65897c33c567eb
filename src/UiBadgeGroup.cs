using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI component for displaying a combined badge (notification indicator) for multiple feature types.
/// </summary>
public class UiBadgeGroup : MonoBehaviour
{
    /// <summary>
    /// Badge configuration representing a badge type with its count.
    /// </summary>
    [System.Serializable]
    public class BadgeConfig
    {
        public UiBadgeManager.BADGE_TYPE _Type; // The badge type
        public int _Cnt;                        // Badge count for this type
    }

    // List of badge types this component tracks
    public List<BadgeConfig> _TypeList;

    // UI elements to display the badge
    public Image _BageSprite;
    public Text   _BageText;

    /// <summary>
    /// Called when the GameObject is enabled.
    /// </summary>
    private void OnEnable()
    {
        // Initialize badge and calculate initial count
        _BageSprite.gameObject.SetActive(false);

        int finalCnt = 0;
        for (int j = 0; j < _TypeList.Count; j++)
        {
            // Each type's count is stored so later updates of one type can be added to the others
            // without checking them again.
            _TypeList[j]._Cnt = UiBadgeManager.Instance.ChkForBadge(_TypeList[j]._Type);
            finalCnt += _TypeList[j]._Cnt;
        }

        // Show badge if combined count is greater than zero
        if (finalCnt > 0)
        {
            _BageSprite.gameObject.SetActive(true);
            if (_BageText != null)
            {
                _BageText.text = "" + finalCnt;
            }
        }

        // Register for badge update notifications
        UiBadgeManager.RegisterForBadgeUpdate(OnBadgeUpdate);
    }

    /// <summary>
    /// Called when the GameObject is disabled.
    /// </summary>
    private void OnDisable()
    {
        // Unregister from badge updates
        UiBadgeManager.UnRegisterForBadgeUpdate(OnBadgeUpdate);
    }

    /// <summary>
    /// Callback method for badge updates.
    /// </summary>
    /// <param name="aType">The type of badge that was updated.</param>
    /// <param name="aCnt">The new badge count.</param>
    private void OnBadgeUpdate(UiBadgeManager.BADGE_TYPE aType, int aCnt)
    {
        int finalCnt = 0;
        bool needsUpdate = false;
        
        // Update the count for the matching badge type and calculate total
        for (int j = 0; j < _TypeList.Count; j++)
        {
            if (_TypeList[j]._Type == aType)
            {
                _TypeList[j]._Cnt = aCnt;
                needsUpdate = true;
            }

            // The total takes in every listed type, using the stored counts for types that did not
            // change.
            finalCnt += _TypeList[j]._Cnt;
        }

        // Update the badge display if this group contains the updated badge type
        if (needsUpdate)
        {
            if (finalCnt > 0)
            {
                _BageSprite.gameObject.SetActive(true);
                if (_BageText != null)
                {
                    _BageText.text = "" + finalCnt;
                }
            }
            else
            {
                _BageSprite.gameObject.SetActive(false);
            }
        }
        
        Debug.LogError("<color=green> UIBadgeGroup On Callback:" + finalCnt + " </color>");
    }
}
