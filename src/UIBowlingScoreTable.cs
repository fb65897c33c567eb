/*
 * Shows the bowling scorecard: one row per bowler in the bowling lineup, made of the template plus
 * clones. Later enables resolve the parent UI first, because the row count comes from its bowler
 * list. Reset then shows rows only for bowlers who have bowled and sets the team name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class UIBowlingScoreTable : MonoBehaviour
{
    public UIBowlingScoreTableRow _FirstRow;
    public Text _BowllingNameTxt;
    public Image _BowllingTeamImg;
    // Alternating row colours, picked by row index % 2.
    public Color[] _CellColorVariaton = new Color[] { new Color(25f / 255f, 40f / 255f, 90f / 255f, 1f), new Color(35f / 255f, 55f / 255f, 115f / 255f, 1f) };

    private List<UIBowlingScoreTableRow> mListRow;
    private ss.UIGameQPM mUiParent;

    private bool mFirstTime = true;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnEnable()
    {
        // The first enable does nothing else, so nothing is built until the second enable.
        if (mFirstTime)
        {
            mFirstTime = false;
            return;
        }
        if (mUiParent == null)
        {
            mUiParent = GetComponentInParent<ss.UIGameQPM>();
        }
        if (mListRow == null)
        {
            mListRow = new List<UIBowlingScoreTableRow>();
            mListRow.Add(_FirstRow);
            for (int i = 1; i < mUiParent._RefGamePlayAdapter.pBowlingLineup._ListBowler.Length; ++i)
            {
                mListRow.Add(Instantiate(_FirstRow, this.transform));
                mListRow[i].gameObject.SetActive(false);
            }
        }
        Reset();
    }

    public void Reset()
    {
        BowlingLineup _BoLi = mUiParent._RefGamePlayAdapter.pBowlingLineup;
        for (int i = 0; i < mListRow.Count; ++i)
        {
            Bowler _Bowler = _BoLi._ListBowler[i];
            mListRow[i].gameObject.SetActive(false);
            // A bowler is listed once any legal ball or extra ball has been bowled.
            if ((int)_Bowler.Ball > 0 || (int)_Bowler.ExtraBall > 0)
            {
                int _Over = 0;
                // The over text is GetTotalOver's return value, a dot, then its out value; for
                // example, 3 and 4 give "3.4".
                string over = string.Empty + _Bowler.GetTotalOver(out _Over) + "." + _Over;
                mListRow[i].SetRow(_Bowler.AssignedCricketer._Name, over, "" + _Bowler.MadenOver, "" + _Bowler.Run, "" + _Bowler.Wicket, "" + _Bowler.NoBall, "" + _Bowler.Wide, _Bowler.GetEconomyRate().ToString(), _CellColorVariaton[i % 2]);
                // Each shown row is moved to sibling index 1 in turn, so the last bowler processed
                // ends at index 1 with earlier ones below it, in reverse list order.
                mListRow[i].transform.SetSiblingIndex(1);
                mListRow[i].gameObject.SetActive(true);

            }
            else
            {
                // Bowlers who have not bowled get blank cells and stay hidden.
                string _NotOut = string.Empty;
                mListRow[i].SetRow(_NotOut, _NotOut, _NotOut, _NotOut, _NotOut, _NotOut, _NotOut, _NotOut, _CellColorVariaton[i % 2]);
            }
        }
        _BowllingNameTxt.text = I2Utility.Instance.GetTermValue(mUiParent._RefGamePlayAdapter.pBowlingTeam._DisplayName);
    }

    void LoadLogoTexture(string aImgName)
    {
        _BowllingTeamImg.gameObject.SetActive(true);
        ss.ResourceManager.pInstance.SetSprite("atlas_cpllogo", "Atlas_BravatecLogo", aImgName, _BowllingTeamImg);
    }
}
