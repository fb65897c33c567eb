using UnityEngine;

/// <summary>
/// This class is responsible for Props color info.
/// </summary>
[System.Serializable]
public struct PropsColor
{
    public CharacterVariation.Complexion complexionStyle; 
    /// <summary>
    /// Color32 stores each channel as a byte from 0 to 255, with alpha included.
    /// </summary>
    public Color32 complexionColor;
}
