// Stand-in for GvrDaydreamApi (Google VR SDK): there is no headset, so leaving to VR Home always reports failure.
using System;

public static class GvrDaydreamApi
{
    /// <summary>
    /// Asks the headset to go to Daydream Home. No headset here: the callback is told false.
    /// </summary>
    public static void LaunchVrHomeAsync(Action<bool> callback)
    {
        if (callback != null)
        {
            callback(false);
        }
    }
}
