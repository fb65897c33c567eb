/*
 * One bowling scorecard row. SetRow writes eight text cells and tints every active Image in the
 * row with the background colour.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class UIBowlingScoreTableRow : MonoBehaviour
{
    public Text _Name;
    public Text _Over;
    public Text _Maiden;
    public Text _Run;
    public Text _Wicket;
    public Text _NoBall;
    public Text _WideBall;
    public Text _Economy;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The parameters are ObscuredString. The callers' plain strings, and the assignments to
    /// Text.text, both go through its implicit conversions.
    /// </summary>
    public void SetRow(ObscuredString aName, ObscuredString aOver, ObscuredString aMaiden, ObscuredString aRun, ObscuredString aWicket, ObscuredString aNoBall, ObscuredString aWideBall, ObscuredString aEconomy, Color aBgColor)
    {
        _Name.text = aName;
        _Over.text = aOver;
        _Maiden.text = aMaiden;
        _Run.text = aRun;
        _Wicket.text = aWicket;
        _NoBall.text = aNoBall;
        _WideBall.text = aWideBall;
        _Economy.text = aEconomy;
        
        Image[] mImages = GetComponentsInChildren<Image>();
        if (mImages != null)
            for (int i = 0; i < mImages.Length; ++i)
                mImages[i].color = aBgColor;
    }
}
