/*
 * Fills one leaderboard row. Rows whose index is below the medal sprite count get a medal icon and
 * a medal background. Later rows show the rank number on backgrounds that alternate by index. The
 * row holding the player's own rank is then recoloured over either style.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UiLeaderBoardRankBlock : MonoBehaviour
{

	public Image _ImageBg;
	public Image _ImageRankIcon;
	public Text _TextTopRankNum;
	public Text _TextRankNum;
	public Text _TextName;
	public Text _TextTropyCount;
	public Sprite[] _SpriteRankList;
	// One background per medal rank: gold, silver, bronze.
	public Color[] _ColorBgRankList = new Color[] { new Color(1f, 0.84f, 0f, 1f), new Color(0.75f, 0.75f, 0.75f, 1f), new Color(0.8f, 0.5f, 0.2f, 1f) };
	/// <summary>
	/// Stripe colours for rows past the medals, picked by index parity.
	/// </summary>
	public Color _ColorEven = new Color(25f / 255f, 40f / 255f, 90f / 255f, 1f);
	public Color _ColorOdd = new Color(35f / 255f, 55f / 255f, 115f / 255f, 1f);
	public Color _ColorNameBg = new Color(73f / 255f, 108f / 255f, 190f / 255f, 1f);
	public Color _UserNameColor = new Color(1f, 0.84f, 0f, 1f);
	public Color _OtherNameColor = Color.white;

	// Use this for initialization
	void Start () {
		
	}
	
    /// <summary>
    /// aIndex is the row's zero-based position. _ColorBgRankList must have at least as many entries
    /// as _SpriteRankList, or the medal branch indexes past the colours.
    /// </summary>
    public void SetInfo( LeaderboardData aLeaderBoardData, int aIndex, ulong aUSerRank )
    {
        if (aIndex < _SpriteRankList.Length)
        {
            _ImageBg.color = _ColorBgRankList[aIndex];
            _ImageRankIcon.sprite = _SpriteRankList[aIndex];
            _TextTopRankNum.text = aLeaderBoardData._Rank.ToString();
            _ImageRankIcon.gameObject.SetActive(true);
            _TextRankNum.gameObject.SetActive(false);
        }
        else
        {
            _ImageRankIcon.gameObject.SetActive(false);
            _TextRankNum.gameObject.SetActive(true);
            // Example: index 4 takes _ColorEven, index 5 takes _ColorOdd.
            if (aIndex % 2 == 0)
            {
                _ImageBg.color = _ColorEven;
            }
            else
            {
                _ImageBg.color = _ColorOdd;
            }
        }
        
        _TextName.text = aLeaderBoardData._Name;
        // The rank text is set even on medal rows, where it stays hidden.
        _TextRankNum.text = aLeaderBoardData._Rank.ToString();
        _TextTropyCount.text = aLeaderBoardData._Trophies.ToString();

        // The player's row uses _ColorNameBg in place of the medal or stripe background. The else
        // branch resets the text colours, so a reused row loses a previous highlight.
        if(aUSerRank == aLeaderBoardData._Rank) {
            _TextName.color = _UserNameColor;
            _TextRankNum.color = _UserNameColor;
            _TextTropyCount.color = _UserNameColor;
            _ImageBg.color = _ColorNameBg;

        }else {
            _TextName.color = _OtherNameColor;
            _TextRankNum.color = _OtherNameColor;
            _TextTropyCount.color = _OtherNameColor;


        }
	}
}
