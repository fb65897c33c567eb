/*
 * Fills one team tile with a logo from the team's flag id and a lock overlay switched on or off.
 * It also caches the localized team name for GetTeamName.
 */
using UnityEngine;
using UnityEngine.UI;


public class IPLFixture : MonoBehaviour {

    public Image _LogoImg;

    public GameObject _LockPanel;

    public GameObject _LockImgObj;

    string mTeamName;

    public void SetTeamData(TeamDataContainer aTeamData, bool aIsLocked)
    {
        // A null or empty flag id leaves the logo image as it was.
        if (!string.IsNullOrEmpty(aTeamData._FlagId))
            ss.ResourceManager.pInstance.SetSprite("atlas_cpllogo", "Atlas_CplLogo", aTeamData._FlagId, _LogoImg);

        _LockPanel.SetActive(aIsLocked);
        _LockImgObj.SetActive(aIsLocked);

        mTeamName = I2Utility.Instance.GetTermValue(aTeamData._DisplayName);
    }

    public string GetTeamName()
    {
        return mTeamName;
    }
}
