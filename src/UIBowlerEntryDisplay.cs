/*
 * Shows a header, a bowler name and a bowler type in three Text fields, all set together by
 * setInfo.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBowlerEntryDisplay : MonoBehaviour
{
    public Text _Header;
    public Text _BowlerName;
    public Text _BowlerType;
    public GameObject dropDown;

    public void setInfo(string header, string bowlerName, string bowlerType)
    {
        _Header.text = header;
        _BowlerName.text = bowlerName;
        _BowlerType.text = bowlerType;
    }
}
