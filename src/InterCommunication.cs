using UnityEngine;

/// <summary>
/// The state two players share in a head-to-head quick-play match: how many balls each has faced,
/// each score, whether each has picked a batsman and whether each has finished. The quick-play HUD
/// and result screen compare the two sides. Player 1 is the host.
/// </summary>
public class InterCommunication : MonoBehaviour
{
    public bool player1Finished;
    public bool player2Finished;
    public bool player1SelectionDone;
    public bool player2SelectionDone;
    public int player1Ball;
    public int player2Ball;
    public int player1SocreValue;
    public int player2SocreValue;

    /// <summary>
    /// Starts a new head-to-head match: both sides are back at no balls, no score, no selection
    /// and not finished.
    /// </summary>
    public void SetInfo()
    {
        player1Finished = false;
        player2Finished = false;
        player1SelectionDone = false;
        player2SelectionDone = false;
        player1Ball = 0;
        player2Ball = 0;
        player1SocreValue = 0;
        player2SocreValue = 0;
    }
}
