/*
 * Shows the batting scorecard for the current batting team in eleven rows: the template plus ten
 * clones. The first enable only clears mFirstTime. Later enables build the rows once, find the
 * parent UI and call Reset, which reads the score-card batting lineup and fills, shows or hides
 * each row. Two shared StringBuilders assemble each row's name and fall-of-wicket text.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public partial class UIBattingScoreTable : MonoBehaviour
{
    public UIBattingScoreTableRow _FirstRow;
    public Text _BattingNameTxt;
    public Image _BattingTeamImg;
    // Alternating row colours, picked by row index % 2.
    public Color[] _CellColorVariaton = new Color[] { new Color(25f / 255f, 40f / 255f, 90f / 255f, 1f), new Color(35f / 255f, 55f / 255f, 115f / 255f, 1f) };

    private List<UIBattingScoreTableRow> mListRow;
    private ss.UIGameQPM mUiParent;

    private bool mFirstTime = true;
    private StringBuilder mBatsmanName = new StringBuilder();
    private StringBuilder mFallOfWicket = new StringBuilder();
    private string mEmptyData = string.Empty;

    void OnEnable()
    {
        if (mFirstTime)
        {
            mFirstTime = false;
            return;
        }
        if (mListRow == null)
        {
            mListRow = new List<UIBattingScoreTableRow>();
            mListRow.Add(_FirstRow);
            for (int i = 1; i < 11; ++i)
            {
                mListRow.Add(Instantiate(_FirstRow, this.transform));
                mListRow[i].gameObject.SetActive(false);
            }
        }
        if (mUiParent == null)
        {
            mUiParent = GetComponentInParent<ss.UIGameQPM>();
        }
        if (mUiParent != null)
        {
            Reset();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Reset()
    {
        BattingLineup _BaLi = mUiParent._RefGamePlayAdapter.pScoreCardData.pBattingLineup;
        _BattingNameTxt.text = I2Utility.Instance.GetTermValue(mUiParent._RefGamePlayAdapter.pBattingTeam._DisplayName);
        for (int i = 0; i < mListRow.Count; ++i)
        {
            BatsMan _BatsMan = _BaLi._ListBatsMan[i];
            // A batsman counts as at the crease only if on the field and not out. Striker and
            // non-striker are found by comparing _IndexTeam with the lineup's two current batsmen.
            bool _IsOnFeild = !_BatsMan.IsOut && _BatsMan.IsOnField;
            bool _IsStriker = _BatsMan._IndexTeam == _BaLi._BatsManOnStrike._IndexTeam;
            bool _IsNonStriker = _BatsMan._IndexTeam == _BaLi._BatsManNonStrike._IndexTeam;
            bool _IsOut = _BatsMan.IsOut;

            // Cleared for each row because both builders are shared across iterations.
            mBatsmanName.Remove(0, mBatsmanName.Length);
            mBatsmanName.Append(_BatsMan.AssignedCricketer._Name);
            mListRow[i].gameObject.SetActive(false);

            // The row is shown for a batsman still at the crease or the non-striker. Out
            // batsmen are shown below, with their row data filled.
            if (_IsOnFeild && _IsStriker)
            {
                mBatsmanName.Append('*');
                mListRow[i].gameObject.SetActive(true);
            }
            if (_IsOnFeild || _IsNonStriker)
                mListRow[i].gameObject.SetActive(true);

            mFallOfWicket.Remove(0, mFallOfWicket.Length);
            if (_BatsMan.IsOut)
            {
                // Fall of wicket reads runs/wickets; for example, 45 and 3 give "45/3".
                mFallOfWicket.Append((int)_BatsMan.pFallOfRun);
                mFallOfWicket.Append('/');
                mFallOfWicket.Append((int)_BatsMan.pFallOfWicket);
                mListRow[i].gameObject.SetActive(true);
            }
            else
            {
                mFallOfWicket.Append(string.Empty);
            }
            // Batsmen who are neither at the crease nor out get an empty status.
            string statusText = string.Empty;
            if (_IsOnFeild)
            {
                statusText = "not out";
            }
            else if (_IsOut)
            {
                statusText = _BatsMan.MOutStatus;
            }
            // Figures appear once a batsman has faced a ball or is out; otherwise the cells are
            // blank. Colours alternate, with row 0 taking the first colour and row 1 the second.
            if ((int)_BatsMan.Ball > 0 || _BatsMan.IsOut)
                mListRow[i].SetRow(mBatsmanName.ToString(), statusText, _BatsMan.Run.ToString(), _BatsMan.Ball.ToString(), _BatsMan.GetStrikeRate().ToString(), _BatsMan.Fours.ToString(), _BatsMan.Sixs.ToString(), mFallOfWicket.ToString(), _CellColorVariaton[i % 2]);
            else
                mListRow[i].SetRow(mBatsmanName.ToString(), statusText, mEmptyData, mEmptyData, mEmptyData, mEmptyData, mEmptyData, mEmptyData, _CellColorVariaton[i % 2]);
        }
    }

    /// <summary>
    /// Sets the team sprite by name from a fixed atlas; Reset does not call this method.
    /// </summary>
    void LoadLogoTexture(string aImgName)
    {
        _BattingTeamImg.gameObject.SetActive(true);
        ss.ResourceManager.pInstance.SetSprite("atlas_cpllogo", "Atlas_BravatecLogo", aImgName, _BattingTeamImg);
    }
}
