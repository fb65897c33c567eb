/*
 * One scorecard row. SetRow writes all eight text cells and paints every active Image in the row,
 * its own included, with the given background colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBattingScoreTableRow : MonoBehaviour
{
    public Text _Name;
    public Text _State;
    public Text _Run;
    public Text _Ball;
    public Text _StrikeRate;
    public Text _4s;
    public Text _6s;
    public Text _FallOfWicket;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetRow(string aName, string aState, string aRun, string aBall, string aStrikeRate, string a4s, string a6s, string aFallOfWicket, Color aBgColor)
    {
        _Name.text = aName;
        _State.text = aState;
        _Run.text = aRun;
        _Ball.text = aBall;
        _StrikeRate.text = aStrikeRate;
        _4s.text = a4s;
        _6s.text = a6s;
        _FallOfWicket.text = aFallOfWicket;

        // The colour is repainted on every call, so the alternating shade follows the index the
        // table passes in.
        Image[] mImages = GetComponentsInChildren<Image>();
        if (mImages != null)
            for (int i = 0; i < mImages.Length; ++i)
                mImages[i].color = aBgColor;
    }
}
