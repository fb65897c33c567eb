// Stand-in for GvrDaydreamApi (Google VR SDK): the headset leaves the app for Daydream Home when asked.
using System;

public static class GvrDaydreamApi
{
    /// <summary>
    /// Asks the headset to go to Daydream Home. The stand-in's headset goes there: the callback is told true.
    /// </summary>
    public static void LaunchVrHomeAsync(Action<bool> callback)
    {
        if (callback != null)
        {
            callback(true);
        }
    }
}
