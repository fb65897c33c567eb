/*
 * Shows the deliveries of the current over as coloured slots found among this object's children,
 * and repeats each slot's text, colours and visibility to listeners of a static event. Init and
 * the first-ball-of-over callback hide every slot. UpdateCurrentOverInfo paints one slot per entry
 * in the over's ball list and hides the rest. A revive re-sends every slot as it stands. Init must
 * run before any callback, because every loop reads the arrays it fills.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UICurrentOverInfo : MonoBehaviour 
{
	// Ball slot colours: a wicket gets white text on red, a four or six a green background.
	public Color _ColorTxtWicket = new Color(1f, 1f, 1f, 1f);
	/// <summary>
	/// Channels are written as 0–255 values divided by 255, so 200f / 255f is about 0.78.
	/// </summary>
	public Color _ColorBgWicket = new Color(200f / 255f, 30f / 255f, 30f / 255f, 1f);
	public Color _ColorBgSixFour = new Color(30f / 255f, 150f / 255f, 60f / 255f, 1f);

	// Balls
	public Image[] mBallBackGround;
	/// <summary>
	/// Paired with mBallBackGround by index, and it must hold at least as many entries, since every
	/// loop runs to the Image count.
	/// </summary>
	public Text[] mBallResultText;
    /// <summary>
    /// Arguments are the slot index, its text, text colour, background colour and whether the slot
    /// is shown.
    /// </summary>
    public delegate void OnBallPanelUpdate(int ballIndex, string txt, Color txtColor, Color bgColor, bool activate);
    /// <summary>
    /// Static, so one set of listeners serves every instance.
    /// </summary>
    public static event OnBallPanelUpdate onBallPanelUpdate;

    /// <summary>
    /// Holds the ball count seen by the latest UpdateCurrentOverInfo call.
    /// </summary>
    private int lastBall;

	public void Init()
	{
		// Get Components in Children
		mBallBackGround = GetComponentsInChildren<Image>(true);
		// Passing true also finds inactive children, so slots hidden earlier are still collected
		// in hierarchy order.
		mBallResultText = GetComponentsInChildren<Text>(true);
		// Besides resetting the slots, this also sends listeners the hidden-slot message.
		OnFirstBallOfOverReceiver();
		for (int i = 0; i < mBallBackGround.Length; i++ )
		{
			mBallResultText[i].text = string.Empty;
			mBallResultText[i].color = Color.white;
			mBallBackGround[i].color = Color.black;
			mBallBackGround[i].gameObject.SetActive(false);
		}
	}

	void OnEnable()
	{
        GamePlayBase.RegisterFirstBallOfOverTriggerCallBack(OnFirstBallOfOverReceiver);
        GamePlayBase.RegisterReviveTriggeredCallBack(OnReviveReceiver);
    }

    void OnDisable()
	{
        GamePlayBase.UnRegisterFirstBallOfOverTriggerCallBack(OnFirstBallOfOverReceiver);
        GamePlayBase.UnRegisterReviveTriggeredCallBack(OnReviveReceiver);
    }
    /// <summary>
    /// The default lets Init call this with no argument; overCount is not read.
    /// </summary>
    public void OnFirstBallOfOverReceiver(int overCount = 0)
    {
        for (int i = 0; i < mBallBackGround.Length; i++)
        {
            mBallResultText[i].text = string.Empty;
            mBallResultText[i].color = Color.white;
            mBallBackGround[i].color = Color.black;
            mBallBackGround[i].gameObject.SetActive(false);
        }

        // Only slot 0 is announced, marked not shown.
        if (onBallPanelUpdate != null)
            onBallPanelUpdate(0, string.Empty, Color.black, Color.white, false);

    }
    /// <summary>
    /// A revive rebuilds the scorecard without the dismissal, and the slots with it; listeners are
    /// told each slot as it now stands.
    /// </summary>
    public void OnReviveReceiver()
    {
        // Hidden slots are sent too, with activeSelf telling listeners they are off.
        for (int i = 0; i < mBallBackGround.Length; i++)
        {
            if (onBallPanelUpdate != null)
                onBallPanelUpdate(i, mBallResultText[i].text, mBallResultText[i].color, mBallBackGround[i].color, mBallBackGround[i].gameObject.activeSelf);
        }
    }

    public void UpdateCurrentOverInfo(CurrentOver aCurrentOverData)
	{
        lastBall = aCurrentOverData._ListBall.Count;
        // With 3 balls and 6 slots, slots 3 to 5 are cleared here.
        for (int i = aCurrentOverData._ListBall.Count; i < mBallBackGround.Length; i++)
        {
            mBallResultText[i].text = string.Empty;
            mBallResultText[i].color = Color.white;
            mBallBackGround[i].color = Color.black;
            mBallBackGround[i].gameObject.SetActive(false);
            Debug.Log("UpdateIn " + i);
        }
        // Display the Each Ball
        for (int i = 0; i < aCurrentOverData._ListBall.Count; i++)
		{
			// No-ball and wide set only text and visibility, keeping the slot's current colours.
			if(aCurrentOverData._ListBall[i] == CurrentOver.BallResultType.NOBALL)
			{
				mBallResultText[i].text = "NB";
				mBallBackGround[i].gameObject.SetActive(true);
			}
			else
			if(aCurrentOverData._ListBall[i] == CurrentOver.BallResultType.WIDE)
			{
				mBallResultText[i].text = "WD";
				mBallBackGround[i].gameObject.SetActive(true);
			}
			else
			if(aCurrentOverData._ListBall[i] == CurrentOver.BallResultType.WICKET)
			{
				mBallResultText[i].text = "W";
				mBallResultText[i].color = _ColorTxtWicket;
				mBallBackGround[i].color = _ColorBgWicket;
				mBallBackGround[i].gameObject.SetActive(true);
			}
			else
			{
				// Runs are read from _ListBallRun at the same index; if that read throws, the
				// error is logged, the slot may stay as it was, and the event below still fires
				// marked shown.
				try
				{
					mBallResultText[i].text = aCurrentOverData._ListBallRun[i].ToString();
					// Only 4 and 6 change the background; other run counts keep the current
					// colour.
					if(aCurrentOverData._ListBallRun[i] == 4 || aCurrentOverData._ListBallRun[i] == 6)
						mBallBackGround[i].color = _ColorBgSixFour;
					mBallBackGround[i].gameObject.SetActive(true);
				}
				catch(System.Exception e)
				{
					Debug.Log("Index : " + i);
					Debug.Log("TODO Solve This Error:" + e.ToString());
				}
			}
			if (onBallPanelUpdate != null)
				onBallPanelUpdate(i, mBallResultText[i].text, mBallResultText[i].color, mBallBackGround[i].color, true);
		}
		
		
	}
}
