using UnityEngine;
using SsCommon.EnumStore;

/// <summary>
/// The hero's helmet materials for one hero model: one for limited-overs matches and one for test
/// matches (CharacterVariationDB's helmet list, keyed by telreliaType).
/// </summary>
[System.Serializable]
public struct TelreliaHelmetItem
{
	public TelreliaModelType telreliaType;
	public Material oneDayHelmetMaterial;
	public Material testDayHelmetMaterial;
}
