using UnityEngine;

/// <summary>
/// Pairs a complexion with the skin material used for it (CharacterVariationDB's skin tone list).
/// </summary>
[System.Serializable]
public struct SkintoneDataItem
{
	public CharacterVariation.Complexion complexion;
	public Material complexionMaterial;
}
