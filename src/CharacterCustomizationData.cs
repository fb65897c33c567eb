/*
 * Serializable pairings of a character-variation enum value with the material, prefab or
 * GameObject that shows it. Unity inspector lists can then map each customization choice or
 * nationality to its asset.
 */
using UnityEngine;

[System.Serializable]
public struct CharacterTypeDataItem
{
	public  CharacterVariation.CharacterType characterType;
	public  Material characterMaterial;
}

[System.Serializable]
public struct BeardStyleItem
{
	public  CharacterVariation.BeardStyle beardStyle;
	public  GameObject 					  beardGO;
}

[System.Serializable]
public struct HairStyleItem
{
	public  CharacterVariation.HairStyle hairStyle;
	public  GameObject 					 halfHairGO;
	public  GameObject 					 fullHairGO;
}

[System.Serializable]
public struct CapItem
{
	public  CharacterVariation.CapStyle capStyle;
	public  GameObject 					capStyleGO;
}

[System.Serializable]
public struct CountryCostumeDataItem
{
	public  Nationality 				countryId;
	public  CostumeConfigurator 		costumePrefab;
}
