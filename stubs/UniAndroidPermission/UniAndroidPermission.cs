// Stand-in for UniAndroidPermission (UniAndroidPermission plug-in): a device that grants a permission when asked and remembers it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class UniAndroidPermission
{
    static readonly HashSet<AndroidPermission> sGranted = new HashSet<AndroidPermission>();

    static UniAndroidPermission()
    {
        Engine.ResetHook += Reset;
    }

    /// <summary>
    /// What the device's user answers when asked (true: allow). The device stand-in (tests) may
    /// set it to false to take the deny path.
    /// </summary>
    public static bool GrantOnRequest { get; set; } = true;

    /// <summary>True once the permission has been granted.</summary>
    public static bool IsPermitted(AndroidPermission permission)
    {
        lock (sGranted)
        {
            return sGranted.Contains(permission);
        }
    }

    /// <summary>
    /// Asks the user for the permission ("Premission" is the plug-in's own spelling). The answer
    /// comes at once: onAllow when granted, onDeny otherwise.
    /// </summary>
    public static void RequestPremission(AndroidPermission permission, Action onAllow, Action onDeny)
    {
        if (GrantOnRequest)
        {
            lock (sGranted)
            {
                sGranted.Add(permission);
            }
            if (onAllow != null)
            {
                onAllow();
            }
        }
        else if (onDeny != null)
        {
            onDeny();
        }
    }

    static void Reset()
    {
        lock (sGranted)
        {
            sGranted.Clear();
        }
        GrantOnRequest = true;
    }
}
