using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIQuickPlayModeFlagSelector : MonoBehaviour
{
    public List<CountryFlagContainer> _countries;

    public Image _BattingTeamFlag;
    public Image _BowlingTeamFlag;

    private ss.UIGameQPM mUiParent;

    private void Start()
    {

        // Each pass checks both flags and the loop runs over the whole list, so both the batting
        // and the bowling flag are set when their countries are present.
        for (int i = 0; i < _countries.Count; i++)
        {
            if (_BattingTeamFlag && _countries[i].flagName == mUiParent._RefGamePlayAdapter.pBattingTeam._CountryShortName)
            {
                _BattingTeamFlag.sprite = _countries[i].flagImage;
            }
            if (_BowlingTeamFlag && _countries[i].flagName == mUiParent._RefGamePlayAdapter.pBowlingTeam._CountryShortName)
            {
                _BowlingTeamFlag.sprite = _countries[i].flagImage;
            }
        }
    }

    private void OnEnable()
    {
        // The parent is looked up once and kept; Start relies on OnEnable having filled it.
        if(mUiParent == null)
        {
            mUiParent = GetComponentInParent<ss.UIGameQPM>();
        }
    }
}
