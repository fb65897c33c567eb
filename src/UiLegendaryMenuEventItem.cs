/*
 * Shows one legendary mode event entry with its text and date. It locks or unlocks the play button
 * by comparing the entry's set and item position against the player's last unlocked set and item.
 */
using UnityEngine.UI;
using UnityEngine;
using ss;

public class UiLegendaryMenuEventItem : MonoBehaviour
{
	#region VARIABLES
	public Text _Description;
	public Text _Date;
    public Text _TextPlay;

    int mSetIndex;
    int mSetItemIndex;
	#endregion
	public UiLegendaryMenuEventItem ()
	{

	}
    /// <summary>
    /// Example: last unlocked set 2, item 3. Any item in set 1 plays, set 2 item 3 plays, set 2
    /// item 4 is locked, and anything in set 3 is locked.
    /// </summary>
    public void SetInfo(LegendaryModeEventData data, int aSetIndex, int aSetItemIndex) {
        _Description.text = data.pEventText;
        _Date.text = data.pEventdate.ToString();

        mSetIndex = aSetIndex;
        mSetItemIndex = aSetItemIndex;

        if(ProfileManager.Instance.pUserData.pIndexOf_LastUnlockedLegendaryModeSet < mSetIndex) {
            _TextPlay.text = "Lock";
            // GetComponentInParent also checks the text's own object, then its ancestors, for the
            // Button.
            _TextPlay.transform.GetComponentInParent<Button>().interactable = false;
        }else {
            if(ProfileManager.Instance.pUserData.pIndexOf_LastUnlockedLegendaryModeSet == mSetIndex) {
                if (ProfileManager.Instance.pUserData.pIndexOf_LastUnlockedLegendaryModeSetItem < mSetItemIndex) {
                    _TextPlay.text = "Lock";
                    _TextPlay.transform.GetComponentInParent<Button>().interactable = false;
                } else {
                    _TextPlay.text = "Play";
                    _TextPlay.transform.GetComponentInParent<Button>().interactable = true;
                }
            } else {
                _TextPlay.text = "Play";
                _TextPlay.transform.GetComponentInParent<Button>().interactable = true;
            }
        }
    }
	private void OnBecameInvisible()
    {
        // Unity calls these only when a renderer on this object changes visibility. The Text
        // component itself is logged, which prints as its object name and type, not its text.
        Debug.Log("Became invisible... " + _Date);
    }
	private void OnBecameVisible()
    {
        Debug.Log("Became visible... " + _Date);
    }
}
