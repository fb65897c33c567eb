/*
 * Holds the inspector-filled tables for character looks and turns each list into a dictionary
 * keyed by its enum on demand. The skin-tone and helmet dictionaries are built once, on first
 * read. The character-type, beard, hair and cap getters walk their list on every read and add only
 * keys not yet present, so the first list entry for a key wins. Costume configurations are not
 * stored here but loaded from Resources by jersey id.
 */
using System.Collections.Generic;
using UnityEngine;
using SsCommon.EnumStore;

[System.Serializable]
public class CharacterVariationDB : MonoBehaviour
{
	[SerializeField]
	private List<SkintoneDataItem> _List_SkinToneVariation;
	private Dictionary<CharacterVariation.Complexion, Material> _SkintoneMaterials;
	
	[SerializeField]
	private List<CharacterTypeDataItem> _List_CharacterTypeMaterials;
	private Dictionary<CharacterVariation.CharacterType, Material> _CharacterTypeMaterials;
	[SerializeField]
	private List<BeardStyleItem> _List_BeardVariation;
	private Dictionary<CharacterVariation.BeardStyle, GameObject> _BeardVariations;
	[SerializeField]
	private List<HairStyleItem> _List_HairVariation;
	private Dictionary<CharacterVariation.HairStyle, HairStyleItem> _HairVariations;
	[SerializeField]
	private List<CapItem> _List_CapVariation;
	private Dictionary<CharacterVariation.CapStyle, GameObject> _CapVariations;
	[SerializeField]
	private List<PropsColor> _List_PropsColor;
	[SerializeField]
	private GameObject _GoggleGO;
	[SerializeField]
	private List<TelreliaHelmetItem> _List_TelreliaHelment;
	private Dictionary<TelreliaModelType, TelreliaHelmetItem> mDict_TelreliaHelmet;

    /// <summary>
    /// Resources.Load returns null when nothing exists at the path; for example, id "X" loads
    /// "TeamCostume/X".
    /// </summary>
    public CostumeConfigurator GetCostumeConfigurator(string aCostumeName)
    {
		CostumeConfigurator data = Resources.Load<CostumeConfigurator>("TeamCostume/" + aCostumeName);
		return data;

    }

	public Dictionary<CharacterVariation.Complexion, Material> SkintoneMaterials
	{
		get 
		{
			if (_SkintoneMaterials == null)
			{
				_SkintoneMaterials = new Dictionary<CharacterVariation.Complexion, Material>();
				_List_SkinToneVariation.TrimExcess();
				foreach (SkintoneDataItem item in _List_SkinToneVariation)
				{
					// A later entry with the same complexion is ignored.
					if (!_SkintoneMaterials.ContainsKey(item.complexion))
					{
						_SkintoneMaterials.Add(item.complexion, item.complexionMaterial);
					}
				}
			}
			return _SkintoneMaterials; 
		}
	}

	public Dictionary<CharacterVariation.CharacterType, Material> CharacterTypeMaterials
	{
		get 
		{
			if (_CharacterTypeMaterials == null)
			{
				_CharacterTypeMaterials = new Dictionary<CharacterVariation.CharacterType, Material>();
			}
			// Runs on every read, but ContainsKey keeps repeated reads from adding entries twice.
			_List_CharacterTypeMaterials.TrimExcess();
			foreach (CharacterTypeDataItem item in _List_CharacterTypeMaterials)
			{
				if (!_CharacterTypeMaterials.ContainsKey(item.characterType))
				{
					_CharacterTypeMaterials.Add(item.characterType, item.characterMaterial);
				}
			}
			
			return _CharacterTypeMaterials; 
		}
	}

	public Dictionary<CharacterVariation.BeardStyle, GameObject> BeardVariations
	{
		get 
		{
			if (_BeardVariations == null)
			{
				_BeardVariations = new Dictionary<CharacterVariation.BeardStyle, GameObject>();
			}
			_List_BeardVariation.TrimExcess();
			foreach (BeardStyleItem item in _List_BeardVariation)
			{
				if(!_BeardVariations.ContainsKey(item.beardStyle))
				{
					_BeardVariations.Add(item.beardStyle, item.beardGO);
				}
			}
			return _BeardVariations;
		}
	}

	public Dictionary<CharacterVariation.HairStyle, HairStyleItem> HairVariations
	{
		get 
		{
			if (_HairVariations == null)
			{
				_HairVariations = new Dictionary<CharacterVariation.HairStyle, HairStyleItem>();
			}
			_List_HairVariation.TrimExcess();
			foreach (HairStyleItem item in _List_HairVariation)
			{
				if(!_HairVariations.ContainsKey(item.hairStyle))
				{
					_HairVariations.Add(item.hairStyle, item);
				}
			}
			
			return _HairVariations;
		}
	}

	public Dictionary<CharacterVariation.CapStyle, GameObject> CapVariations
	{
		get 
		{
			if (_CapVariations == null)
			{
				_CapVariations = new Dictionary<CharacterVariation.CapStyle, GameObject>();
			}
			_List_CapVariation.TrimExcess();
			foreach (CapItem item in _List_CapVariation)
			{
				if(!_CapVariations.ContainsKey(item.capStyle))
				{
					_CapVariations.Add(item.capStyle, item.capStyleGO);
				}
			}
			return _CapVariations;
		}
	}

	/// <summary>
	/// Returns the colour of the first entry whose complexion matches, found by List.Find.
	/// </summary>
	public Color32 GetPropsColor(CharacterVariation.Complexion complexion_)
	{
		Color32 col = Color.white;
		col = this._List_PropsColor.Find(obj => { return obj.complexionStyle == complexion_; }).complexionColor;
		return col;
	}

	public GameObject GoggleGO
	{
		get { return _GoggleGO; }
	}

	public Dictionary<TelreliaModelType, TelreliaHelmetItem> pDict_TelreliaHelmet
	{
		get
		{
			if (mDict_TelreliaHelmet == null)
			{
				mDict_TelreliaHelmet = new Dictionary<TelreliaModelType, TelreliaHelmetItem>();
				foreach (var helmet in _List_TelreliaHelment)
				{
					// Dictionary.Add throws an ArgumentException if two helmet entries share a
					// telreliaType.
					mDict_TelreliaHelmet.Add(helmet.telreliaType, helmet);
				}
			}

			return mDict_TelreliaHelmet;
		}
	}
}
