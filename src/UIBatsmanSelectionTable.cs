/*
 * Lets the player choose the opening pair before the first ball, or the next batsman after a
 * wicket, from a table of eleven rows cloned from a template. OnEnable builds the rows and caches
 * the parent UI and batting lineup once, then calls Reset. Reset fills the rows, decides which
 * buttons can be pressed and preselects defaults through OnRowSelected. OnRowSelected updates the
 * one or two Selection objects and calls ResetColors to repaint. Apply writes the chosen order
 * back into the BattingLineup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class UIBatsmanSelectionTable : MonoBehaviour
{
    public Text _HeaderText;
    public UIBatsmanSelectionTableRow _FirstRow;
    public Text _BattingNameTxt;
    public Image _BattingTeamImg;
    public Button _ContinueBtn;
    public GameObject _ContinueBtnOverlay;

    // Row colours: out batsmen greyed, available ones in the table colour, chosen ones highlighted.
    public Color _Disabled = new Color(90f / 255f, 90f / 255f, 90f / 255f, 1f);
    public Color _Actual = new Color(25f / 255f, 40f / 255f, 90f / 255f, 1f);
    public Color _Selected = new Color(73f / 255f, 108f / 255f, 190f / 255f, 1f);

    private List<UIBatsmanSelectionTableRow> mListRow;
    private ss.UIGameQPM mUiParent;

    /// <summary>
    /// True when the score's Ball count is 0. In that pair mode two openers are picked; otherwise a
    /// single next batsman is picked.
    /// </summary>
    private bool mSelectPair;
    private Selection mSelectedBatsman1;
    private Selection mSelectedBatsman2;
    private BattingLineup mBattingLineup;

    private bool mFirstTime = true;

    /// <summary>
    /// A chosen row: its index, which is also the index into the lineup's batsman list, and whether
    /// that batsman takes strike.
    /// </summary>
    public class Selection
    {
        public int _SelectedBatsmanIndex;
        public bool _IsStriker;

        public Selection(int aSelectedBatsmanIndex, bool aIsStriker)
        {
            _SelectedBatsmanIndex = aSelectedBatsmanIndex;
            _IsStriker = aIsStriker;
        }
    }

    public Selection pSelectedBatsman1 { get { return mSelectedBatsman1; } }
    public Selection pSelectedBatsman2 { get { return mSelectedBatsman2; } }

    void OnEnable()
    {
        // The first enable only sets the localized header and returns, so the rows are not built
        // or filled until the table is enabled a second time.
        if (mFirstTime)
        {
            _HeaderText.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_BATSMAN_SELECTION.ToString());
            mFirstTime = false;
            return;
        }
        if (mListRow == null)
        {
            mListRow = new List<UIBatsmanSelectionTableRow>();
            mListRow.Add(_FirstRow);
            // Row 0 is the template itself, followed by ten hidden clones, giving 11 rows.
            for (int i = 1; i < 11; ++i)
            {
                mListRow.Add(Instantiate(_FirstRow, this.transform));
                mListRow[i].gameObject.SetActive(false);
            }
        }
        if (mUiParent == null)
        {
            mUiParent = GetComponentInParent<ss.UIGameQPM>();
            LoadLogoTexture(mUiParent._RefGamePlayAdapter.pBattingTeam._FlagId);
            mBattingLineup = mUiParent._RefGamePlayAdapter.pBattingLineup;
        }
        if (mUiParent != null)
        {
            Reset();
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Reset()
    {
        mSelectPair = mUiParent._RefGamePlayAdapter.pScoreCardData.pScore.Ball == 0;
        _BattingNameTxt.text = I2Utility.Instance.GetTermValue(mUiParent._RefGamePlayAdapter.pBattingTeam._DisplayName);
        // Rows are matched to _ListBatsMan by position, so the lineup needs at least as many
        // entries as there are rows.
        for (int i = 0; i < mListRow.Count; ++i)
        {
            mListRow[i].gameObject.SetActive(false);
            BatsMan _BatsMan = mBattingLineup._ListBatsMan[i];
            mListRow[i].SetRow(i, _BatsMan.AssignedCricketer._PlayingMode, _BatsMan.AssignedCricketer._Name, "" + _BatsMan.AssignedCricketer._BaseBattingPower, false);
            mListRow[i].GetComponent<Button>().interactable = true;
            // Out batsmen can never be picked. In next-batsman mode the batsmen already on the
            // field cannot be picked either.
            if(_BatsMan.IsOut)
                mListRow[i].GetComponent<Button>().interactable = false;
            if (!mSelectPair && _BatsMan.IsOnField)
                mListRow[i].GetComponent<Button>().interactable = false;
        }
        mSelectedBatsman1 = null;
        mSelectedBatsman2 = null;
        // Both selections were just cleared, so in pair mode the first call makes row 0 the
        // striker and the second makes row 1 the non-striker.
        if (mSelectPair)
        {
            OnRowSelected(mListRow[0]);
            OnRowSelected(mListRow[1]);
        }
        else //NEXT BATSMAN
        {
            OnRowSelected(mListRow[mBattingLineup.GetNextBatsmanIndex()]);
        }
    }

    void LoadLogoTexture(string aImgName)
    {
        _BattingTeamImg.gameObject.SetActive(true);
    }

    /// <summary>
    /// In pair mode a tap toggles. A row already chosen is deselected, and an empty slot is filled
    /// with the opposite striker flag of the other slot; with both slots full, a third row changes
    /// nothing. Example: tap 3 gives slot 1 (3, striker), tap 5 gives slot 2 (5, non-striker), tap
    /// 3 clears slot 1, and tap 7 refills it as (7, striker).
    /// </summary>
    public void OnRowSelected(UIBatsmanSelectionTableRow aRow)
    {
        if (mSelectPair)
        {
            if (mSelectedBatsman1 == null && mSelectedBatsman2 == null)
            {
                mSelectedBatsman1 = new Selection(aRow._RowId, true);
            }
            else if (mSelectedBatsman1 != null && mSelectedBatsman1._SelectedBatsmanIndex == aRow._RowId)
            {
                mSelectedBatsman1 = null;
            }
            else if (mSelectedBatsman2 != null && mSelectedBatsman2._SelectedBatsmanIndex == aRow._RowId)
            {
                mSelectedBatsman2 = null;
            }
            else if (mSelectedBatsman1 == null && mSelectedBatsman2 != null)
            {
                mSelectedBatsman1 = new Selection(aRow._RowId, !mSelectedBatsman2._IsStriker);
            }
            else if (mSelectedBatsman2 == null && mSelectedBatsman1 != null)
            {
                mSelectedBatsman2 = new Selection(aRow._RowId, !mSelectedBatsman1._IsStriker);
            }
            // Continue becomes pressable, with its overlay hidden, only when both slots are
            // filled.
            if (mSelectedBatsman1 == null || mSelectedBatsman2 == null)
            {
                _ContinueBtn.interactable = false;
                _ContinueBtnOverlay.SetActive(true);
            }
            else
            {
                _ContinueBtn.interactable = true;
                _ContinueBtnOverlay.SetActive(false);
            }
        }
        else
        {
            // Next-batsman mode keeps one selection, never marked as striker, and a new tap
            // replaces its index. The Continue button is not changed on this path.
            if (mSelectedBatsman1 == null)
                mSelectedBatsman1 = new Selection(aRow._RowId, false);
            else
                mSelectedBatsman1._SelectedBatsmanIndex = aRow._RowId;
        }
        ResetColors();
    }

    /// <summary>
    /// Works in two passes. First every row gets a base colour, with out batsmen greyed and hidden.
    /// Then the selected rows are highlighted, starred if striker, and made visible. Rows that are
    /// neither out nor selected keep their current active state.
    /// </summary>
    public void ResetColors()
    {
        for (int i = 0; i < mListRow.Count; ++i)
        {
            if (mSelectPair)
            {
                if (mBattingLineup._ListBatsMan[i].IsOut)
                {
                    mListRow[i].SetColor(_Disabled, false);
                    mListRow[i].gameObject.SetActive(false);
                }
                else
                {
                    mListRow[i].SetColor(_Actual, false);
                }
            }
            else
            {
                // In next-batsman mode the batsmen already on the field are highlighted as well as
                // the selected row.
                if (mBattingLineup._ListBatsMan[i].IsOut)
                {
                    mListRow[i].SetColor(_Disabled, false);
                    mListRow[i].gameObject.SetActive(false);
                }
                else if (mBattingLineup._ListBatsMan[i].IsOnField)
                    mListRow[i].SetColor(_Selected, false);
                else
                    mListRow[i].SetColor(_Actual, false);
            }
        }
        if (mSelectPair)
        {
            if (mSelectedBatsman1 != null)
            {
                mListRow[mSelectedBatsman1._SelectedBatsmanIndex].SetColor(_Selected, mSelectedBatsman1._IsStriker);
                mListRow[mSelectedBatsman1._SelectedBatsmanIndex].gameObject.SetActive(true);
            }
            if (mSelectedBatsman2 != null)
            {
                mListRow[mSelectedBatsman2._SelectedBatsmanIndex].SetColor(_Selected, mSelectedBatsman2._IsStriker);
                mListRow[mSelectedBatsman2._SelectedBatsmanIndex].gameObject.SetActive(true);
            }
        }
        else
        {
            if (mSelectedBatsman1 != null)
            {
                // Whenever a next batsman is selected, the header is replaced with this fixed,
                // unlocalized string.
                _HeaderText.text = "NEXT BATSMAN";
                mListRow[mSelectedBatsman1._SelectedBatsmanIndex].SetColor(_Selected, mSelectedBatsman1._IsStriker);
                mListRow[mSelectedBatsman1._SelectedBatsmanIndex].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Pair mode reads both selections, so both slots must be filled, as the Continue state set in
    /// OnRowSelected requires. The striker's row moves to order slot 0 and the partner's to slot 1,
    /// and then the lineup refreshes its initial pair.
    /// </summary>
    public void Apply()
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.PlayUISound(SoundManager.UISOUND.BUTTON_CLICK);
        }
        if (mSelectPair)
        {
            if (pSelectedBatsman1._IsStriker)
            {
                mBattingLineup.ChangeBattingOrder(0, pSelectedBatsman1._SelectedBatsmanIndex);
                // The partner's index goes up by one when it lies between 1 and the striker's old
                // index. With striker 4 and partner 2, index 3 is moved to slot 1; a partner of 0
                // or 6 is used unchanged.
                if (pSelectedBatsman2._SelectedBatsmanIndex > 0 && pSelectedBatsman2._SelectedBatsmanIndex < pSelectedBatsman1._SelectedBatsmanIndex)
                    pSelectedBatsman2._SelectedBatsmanIndex++;
                mBattingLineup.ChangeBattingOrder(1, pSelectedBatsman2._SelectedBatsmanIndex);
            }
            else
            {
                mBattingLineup.ChangeBattingOrder(0, pSelectedBatsman2._SelectedBatsmanIndex);
                if (pSelectedBatsman1._SelectedBatsmanIndex > 0 && pSelectedBatsman1._SelectedBatsmanIndex < pSelectedBatsman2._SelectedBatsmanIndex)
                    pSelectedBatsman1._SelectedBatsmanIndex++;
                mBattingLineup.ChangeBattingOrder(1, pSelectedBatsman1._SelectedBatsmanIndex);
            }
            mBattingLineup.RefreshInitialPair();
        }
        else
        {
            // Moves the chosen row's index into the lineup's next-batsman slot.
            mBattingLineup.ChangeBattingOrder(mBattingLineup.GetNextBatsmanIndex(), pSelectedBatsman1._SelectedBatsmanIndex);
        }
    }
}
