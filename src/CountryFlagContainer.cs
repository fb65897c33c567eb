using System;
using UnityEngine;

/// <summary>
/// A serializable pairing of a flag name and its sprite, editable in the Inspector.
/// </summary>
[Serializable]
public class CountryFlagContainer
{
    public String flagName;
    public Sprite flagImage;
    public CountryFlagContainer(string flagName, Sprite flagImage)
    {
        this.flagName = flagName;
        this.flagImage = flagImage;
    }
}
