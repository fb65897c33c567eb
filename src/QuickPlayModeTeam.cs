/*
 * Shows one selectable team with its localized jersey name and toggles its selection border. When
 * clicked, it reports its team id through the callback given to SetTeamData.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class QuickPlayModeTeam : MonoBehaviour {

    public Text _TeamNameText;

    public int _TeamID;

    public Image _TeamImg;

    public GameObject _SelectionBorder;

    UnityAction<int> buttonClickCallback;

    string mTeamSpriteName;

    public void SetTeamData(TeamDataContainer aTeamDataContainer, UnityAction<int> onClickCallBack = null)
    {
        _TeamNameText.text = I2Utility.Instance.GetTermValue(aTeamDataContainer._JsersyDisplayName);
        _TeamID = aTeamDataContainer._TeamId;
        mTeamSpriteName = aTeamDataContainer._FlagId;
        buttonClickCallback = onClickCallBack;
    }

    public void OnSelected(bool isActive)
    {
        _SelectionBorder.SetActive(isActive);
    }

    public void OnClick()
    {
        // With no callback set, a click does nothing.
        if (buttonClickCallback != null)
            buttonClickCallback.Invoke(_TeamID);

    }
}
