/*
 * Holds a done flag that CommonLevel's wait pool checks every frame.
 */
using UnityEngine;

public class CheckStatus : MonoBehaviour
{
    public bool _Done;

    public void SetDoneStatus()
    {
        _Done = true;
    }
    public void ResetDoneStatus()
    {
        _Done = false;
    }
}
