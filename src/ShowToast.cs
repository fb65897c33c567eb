using UnityEngine;
using Common;

/// <summary>
/// Short notices to the player. A device would show them as an Android toast; there is none here,
/// so each notice is logged and the last one is kept.
/// </summary>
public class ShowToast : MonoBehaviourSingleton<ShowToast>
{
    /// <summary>The last notice shown; null before any.</summary>
    public string pLastMessage { get; private set; }

    public void ShowToastOnUiThread(string aMessage)
    {
        pLastMessage = aMessage;
        Debug.Log("Toast: " + aMessage);
    }
}
