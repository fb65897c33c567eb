// Stand-in for GvrControllerInput (Google VR SDK): the Daydream controller's state as set by the device stand-in; "Up"/"Down" values last one frame.
using UnityEngine;

/// <summary>
/// The controller values the game reads. The device stand-in (typed commands, tests) sets them
/// through the public setters. AppButtonUp, ClickButtonUp, TouchDown and TouchUp are one-frame
/// events: they are cleared at the end of the frame in which they were read.
/// </summary>
public static class GvrControllerInput
{
    static GvrControllerInput()
    {
        Engine.FrameEndHook += ClearFrameEvents;
        Engine.ResetHook += ResetAll;
    }

    /// <summary>True during the frame in which the app button was released.</summary>
    public static bool AppButtonUp { get; set; }

    /// <summary>True during the frame in which the touchpad click was released.</summary>
    public static bool ClickButtonUp { get; set; }

    /// <summary>True while a finger is on the touchpad.</summary>
    public static bool IsTouching { get; set; }

    /// <summary>True during the frame in which a finger touched the touchpad.</summary>
    public static bool TouchDown { get; set; }

    /// <summary>True during the frame in which the finger left the touchpad.</summary>
    public static bool TouchUp { get; set; }

    /// <summary>Touch position on the pad, (0,0) top-left to (1,1) bottom-right.</summary>
    public static Vector2 TouchPos { get; set; }

    static void ClearFrameEvents()
    {
        AppButtonUp = false;
        ClickButtonUp = false;
        TouchDown = false;
        TouchUp = false;
    }

    static void ResetAll()
    {
        ClearFrameEvents();
        IsTouching = false;
        TouchPos = Vector2.zero;
    }
}
