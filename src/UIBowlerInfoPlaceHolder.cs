/*
 * Fills three labels with the current bowler's name, bowling hand and bowling type each time the
 * object is enabled, and hides the object when the continue button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIBowlerInfoPlaceHolder : MonoBehaviour
{

    public Text _BowlerNameTxt;
    public Text _BowlerHandTxt;
    public Text _BowlerTypeTxt;

    GamePlayBase mGamePlayAdapter;
    void Awake()
    {
        // OnEnable runs after this Awake, so a GamePlayBase must already be in the scene when this
        // object first wakes.
        mGamePlayAdapter = FindObjectOfType<GamePlayBase>();
    }

    void Start()
    {
        
    }

    void OnEnable()
    {
        _BowlerNameTxt.text = mGamePlayAdapter.pBowlingLineup.GetAssignedCricketerForCurrBowler()._Name;
        _BowlerHandTxt.text = mGamePlayAdapter.pBowlingLineup.GetAssignedCricketerForCurrBowler()._BowlingHand.ToString();
        _BowlerTypeTxt.text = mGamePlayAdapter.pBowlingLineup.GetAssignedCricketerForCurrBowler()._BowlingType.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ContinueButtonClick()
    {
        gameObject.SetActive(false);
    }
}
