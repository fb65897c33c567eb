using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI component for displaying a badge (like a notification indicator) for a specific feature.
/// </summary>
public class UiBadge : MonoBehaviour
{
    // The type of badge this component handles
    public UiBadgeManager.BADGE_TYPE _Type;

    // UI elements to display the badge
    public Image _BageSprite;
    public Text   _BageText;

    // Priority level for badge display
    public int _Priority;

    /// <summary>
    /// Called when the GameObject is enabled.
    /// </summary>
    private void OnEnable()
    {
        // Check and display initial badge count
        int cnt = UiBadgeManager.Instance.ChkForBadge(_Type);

        // Hide badge by default
        _BageSprite.gameObject.SetActive(false);

        // Show badge if count is greater than zero
        if (cnt > 0)
        {
            _BageSprite.gameObject.SetActive(true);
            if (_BageText != null)
            {
                _BageText.text = "" + cnt;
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
        // If badge count is positive and matches this component's type, show the badge
        if (aCnt > 0)
        {
            if (_Type == aType)
            {
                _BageSprite.gameObject.SetActive(true);
                if (_BageText != null)
                {
                    // A count of zero or less hides the badge but leaves the old number in the
                    // text.
                    _BageText.text = "" + aCnt;
                }
            }
        }
        else
        {
            // Hide the badge if count is zero and matches this component's type
            if (_Type == aType)
            {
                _BageSprite.gameObject.SetActive(false);
            }
        }
    }
}
