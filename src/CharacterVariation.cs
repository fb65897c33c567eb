/*
 * Dresses a spawned CricketCharacter. It sets a skin material by complexion, generates or reuses
 * the jersey texture for the character type, attaches beard, hair, cap and goggles under the
 * head-gear object, and sets bat and helmet materials. All lookups go through the
 * CharacterVariationDB held by StaticGameData, fetched on first use. Apply is the full path, while
 * ApplyOnlyForHero changes only costume and helmet. Both yield while the costume texture is
 * produced, so callers run them with StartCoroutine. The dynamic-shadow flag picks between each
 * shader and its "_NoShadow" counterpart throughout.
 */
using UnityEngine;
using System.Collections;
using ss;
using System.Collections.Generic;
using SsCommon.EnumStore;

public class CharacterVariation : MonoBehaviour {

	private CharacterVariationDB mCharacterVariationDB;
	public enum Complexion			//declaring serializable enum data type for inspector control
	{
		DEFAULT,
		FAIR,
		DARK,
		DUSKY,
		ASIAN
	}
	/// <summary>
	/// Read from CricketCharacter.pCharacterType to choose the costume material and the hair/cap
	/// branch in Apply. UMPIRE gets neither hair nor the final beard.
	/// </summary>
	public enum CharacterType
	{
		BATSMAN,
		FIELDER_BOWLER,
		WICKET_KEEPER,
		UMPIRE
	}
	public enum HairStyle
	{
		STYLE_0,
		STYLE_1,
		STYLE_2,
		STYLE_3,
		STYLE_4,
		STYLE_5,
		STYLE_6,
		STYLE_7,
		STYLE_8,
		STYLE_9,
		STYLE_10
	}
	public enum BeardStyle
	{		
		STYLE_0,
		STYLE_1,
		STYLE_2,
		STYLE_3,
		STYLE_4,
		STYLE_5,
		STYLE_6,
		STYLE_7
	}
	public enum CapStyle
	{
		CAP,
		HAT
	}

	/// <summary>
	/// On first access this clears the main texture on the shared batsman, fielder and keeper
	/// materials. SetCostumeMaterial then sees null and generates a texture the first time each
	/// type is dressed, and later non-hero characters of that type reuse it. The DB must list all
	/// three types, or the indexer throws.
	/// </summary>
	private CharacterVariationDB pCharacterVariationDB
	{
		get
		{
			if (mCharacterVariationDB == null)
			{
				mCharacterVariationDB = StaticGameData.Instance.pCharacterVariationDB;
				mCharacterVariationDB.CharacterTypeMaterials[CharacterType.BATSMAN].mainTexture = null;
				mCharacterVariationDB.CharacterTypeMaterials[CharacterType.FIELDER_BOWLER].mainTexture = null;
				mCharacterVariationDB.CharacterTypeMaterials[CharacterType.WICKET_KEEPER].mainTexture = null;
			}
			return mCharacterVariationDB;
		}
	}

	// Use this for initialization
	void Awake ()
    {
	}

	/// <summary>
	/// Skin, hair, beard and bat are left as the model's prefab has them.
	/// </summary>
	public IEnumerator ApplyOnlyForHero(CricketCharacter character_, string aJerseyId, Cricketer cricketerInfo_, TelreliaModelType aWhichTelrelia, bool aIsTestMatch, bool dynamicShadow = true, string aFrontText = "", string aBackText = "", string aBackText2 = "")
	{
		yield return StartCoroutine(SetCostumeMaterial(character_.pTorso_MeshGO.GetComponent<Renderer>(), aJerseyId, character_.pCharacterType, dynamicShadow, true, aFrontText, aBackText, aBackText2));
		SetHeroHelmet(character_, aWhichTelrelia, aIsTestMatch);
		yield return null;
	}

	/// <summary>
	/// Renderer.material gives this bat its own material instance, so the shader change does not
	/// reach other bats.
	/// </summary>
	private void SetBatMaterial(CricketCharacter character, bool dynamicShadow)
	{
		SkinnedMeshRenderer _BatMesh = character._Bat.GetComponent<SkinnedMeshRenderer>();
		if (!dynamicShadow)
			_BatMesh.material.shader = Shader.Find("Character/PropsShader_NoShadow");
		else
			_BatMesh.material.shader = Shader.Find("Character/CharacterSurfaceShader");
	}

	/// <summary>
	/// Order matters: beard, hair and cap each call RemoveExistingProps on the headgear first, so a
	/// later prop removes an earlier one; the beard is attached again after hair and cap.
	/// </summary>
	public IEnumerator Apply(CricketCharacter character_, string aJerseyId, Cricketer cricketerInfo_, bool dynamicShadow = true, bool isHero_ = false, string aFrontText = "", string aBackText = "", string aBackText2 = "")
	{
		SetSkintoneMaterial(character_.pSkin_MeshGO.GetComponent<Renderer>(), cricketerInfo_._Complexion, dynamicShadow);
		yield return StartCoroutine(SetCostumeMaterial(character_.pTorso_MeshGO.GetComponent<Renderer>(), aJerseyId, character_.pCharacterType, dynamicShadow, false, aFrontText, aBackText, aBackText2));
		SetBeard(character_.pHeadGearGO, cricketerInfo_._BeardStyle, cricketerInfo_._Complexion, dynamicShadow);

		switch(character_.pCharacterType)
		{

			case CharacterType.BATSMAN:
			{
				SetHair(character_, character_.pHeadGearGO, cricketerInfo_._HairStyle, true, cricketerInfo_._Complexion, dynamicShadow);

                SetBatMaterial(character_, dynamicShadow);
                break;
			}

			case CharacterType.FIELDER_BOWLER:
			{
				// Range(0,2) returns 0 or 1, so about half the fielders take the cap branch.
				// There, half hair, full hair and cap are attached in turn, and each removes the
				// props placed before it. Only the cap and goggles remain until the beard is
				// attached again below, though the character still receives both hair references.
				if (UnityEngine.Random.Range(0,2) == 0)
				{
					SetHair(character_, character_.pHeadGearGO, cricketerInfo_._HairStyle, true, cricketerInfo_._Complexion, dynamicShadow);
					SetHair(character_, character_.pHeadGearGO, cricketerInfo_._HairStyle, false, cricketerInfo_._Complexion, dynamicShadow);
					SetCap(character_, CapStyle.CAP);
					character_.SetCap(true);
				}
				else
				{
					SetHair(character_, character_.pHeadGearGO, cricketerInfo_._HairStyle, false, cricketerInfo_._Complexion, dynamicShadow);
				}
				break;
			}

			case CharacterType.WICKET_KEEPER:
			{
				SetHair(character_, character_.pHeadGearGO, cricketerInfo_._HairStyle, true, cricketerInfo_._Complexion, dynamicShadow);
				break;
			}
		}
		// Umpires skip this, so their head gear keeps only what the earlier SetBeard call left.
		GameObject beardGO;
		if (character_.pCharacterType != CharacterType.UMPIRE && pCharacterVariationDB != null && pCharacterVariationDB.BeardVariations != null && pCharacterVariationDB.BeardVariations.TryGetValue(cricketerInfo_._BeardStyle, out beardGO))
			AttachProps(character_.pHeadGearGO, beardGO, cricketerInfo_._Complexion, dynamicShadow);
		yield return null;
	}

	private void SetBeard(GameObject attachmentGO, BeardStyle  style, Complexion complexion_, bool dynamicShadow)
	{
		if (pCharacterVariationDB != null && pCharacterVariationDB.BeardVariations != null)
		{
			GameObject beard;
			if (pCharacterVariationDB.BeardVariations.TryGetValue(style, out beard))
			{
				RemoveExistingProps(attachmentGO);
				AttachProps(attachmentGO, beard, complexion_, dynamicShadow);
			}
			else
			{
				Debug.Log("CharacterVariation : Could not load given beard style!" + style.ToString());
			}
		}	
	}

	private void SetHair(CricketCharacter character, GameObject attachmentGO, HairStyle style, bool isHalfHair, Complexion complexion, bool dynamicShadow)
	{
		if (pCharacterVariationDB != null && pCharacterVariationDB.HairVariations != null)
		{
			HairStyleItem hair;
			if (pCharacterVariationDB.HairVariations.TryGetValue(style, out hair))
			{
				// The half-hair variant is the one worn under a cap or helmet path; the full one
				// is used when the fielder goes bareheaded.
				GameObject whichHair = isHalfHair ? hair.halfHairGO : hair.fullHairGO;
				RemoveExistingProps(attachmentGO);
				GameObject temp = AttachProps(attachmentGO, whichHair, complexion, dynamicShadow);
				// The attached instance is handed to the character, so it can switch the hair
				// objects itself later.
				if (isHalfHair)
					character.SetHalfHairObject(temp);
				else
					character.SetFullHairObject(temp);
			}
			else
			{
				Debug.Log("CharacterVariation : Could not load given hair style!" + style.ToString());
			}
		}
	}

	/// <summary>
	/// Attaches the cap and the DB's goggles without the complexion tint or shader change that the
	/// four-argument AttachProps applies.
	/// </summary>
	private void SetCap(CricketCharacter character, CapStyle style)
	{
		if (pCharacterVariationDB != null && pCharacterVariationDB.BeardVariations != null)
		{
			GameObject cap;
			if (pCharacterVariationDB.CapVariations.TryGetValue(style, out cap))
			{
				RemoveExistingProps(character.pHeadGearGO);
				GameObject temp = AttachProps(character.pHeadGearGO, cap);
				GameObject temp2 = AttachProps(character.pHeadGearGO, pCharacterVariationDB.GoggleGO);
				character.SetGoggleObject(temp2);
				character.SetCapObject(temp);
			}
			else
			{
				Debug.Log("CharacterVariation : Could not load given beard style!" + style.ToString());
			}
		}
	}

	/// <summary>
	/// Test matches get the test-day helmet material and others the one-day one. Nothing happens
	/// when no helmet is listed for the model type. The as-cast expects a HeroCricketerCharacter.
	/// </summary>
	private void SetHeroHelmet(CricketCharacter character, TelreliaModelType aTelreliaYear, bool aIsTestMatch)
	{
		TelreliaHelmetItem helmet;
		if (pCharacterVariationDB != null && pCharacterVariationDB.pDict_TelreliaHelmet != null && pCharacterVariationDB.pDict_TelreliaHelmet.TryGetValue(aTelreliaYear, out helmet))
		{
			(character as HeroCricketerCharacter).SetHelmentMaterial(aIsTestMatch ? helmet.testDayHelmetMaterial : helmet.oneDayHelmetMaterial);
		}
	}

	/// <summary>
	/// Instantiates the prop under attachmentGO with local transform kept. Only the first renderer
	/// found gets its own material instance, with the shader for the shadow mode and a tint taken
	/// from the DB for the complexion.
	/// </summary>
	private GameObject AttachProps(GameObject attachmentGO, GameObject probGO, Complexion complexion_, bool dynamicShdow)
	{
		GameObject go = Instantiate(probGO, attachmentGO.transform, false);
		Renderer r = go.GetComponentInChildren<Renderer>();
		if (!dynamicShdow)
			r.material.shader = Shader.Find("Character/PropsShader_NoShadow");
		else
			r.material.shader = Shader.Find("Character/PropsShader");
		r.material.SetColor("_Color", StaticGameData.Instance.pCharacterVariationDB.GetPropsColor(complexion_));
		return go;
	}
	private GameObject AttachProps(GameObject attachmentGO, GameObject probGO)
	{
		GameObject go = Instantiate(probGO, attachmentGO.transform, false);
		return go;
	}
	/// <summary>
	/// Destroys every child that has no AttachmentPoint component. Unity defers Destroy to the end
	/// of the frame, so child indices do not shift while this loop runs.
	/// </summary>
	private void RemoveExistingProps(GameObject baseGO)
	{
		for (int i = 0; i < baseGO.transform.childCount; ++i)
		{
			Transform childTransform = baseGO.transform.GetChild(i);
			if (childTransform.GetComponent<AttachmentPoint>() == null)
			{
				Destroy(childTransform.gameObject);
			}
		}
	}
	/// <summary>
	/// The else belongs to the inner if, so a missing DB or dictionary returns false silently; only
	/// a missing complexion is logged. The shader is set on the shared skin material, so it applies
	/// to every renderer using that complexion.
	/// </summary>
	private bool SetSkintoneMaterial(Renderer characterBody, Complexion _complexionType, bool dynamicShdow)
	{
		Material skin;
		bool success = false;
		
        if (pCharacterVariationDB != null && pCharacterVariationDB.SkintoneMaterials != null)
		if (pCharacterVariationDB.SkintoneMaterials.TryGetValue(_complexionType, out skin))
		{
				success = true;
				characterBody.sharedMaterial = skin;
				if (!dynamicShdow)
					characterBody.sharedMaterial.shader = Shader.Find("Character/SkintoneShader_NoShadow");
				else
					characterBody.sharedMaterial.shader = Shader.Find("Character/SkintoneShader");
		}
		else
		{
			Debug.Log(string.Format("CharacterVariation : Please set complextion type {0} and default complextion type", Complexion.DEFAULT.ToString()));
		}
		return success;
	}
	/// <summary>
	/// The hero flag copies the type material and always regenerates its texture. Other characters
	/// share the type material and regenerate only while its texture is null.
	/// </summary>
	private IEnumerator SetCostumeMaterial(Renderer characterCostume , string aJerseyId ,CharacterType _characterType, bool dynamicShdow, bool _IsHero = false, string aFrontText = "", string aBackText = "", string aBackText2 = "")
	{
		bool success = false;

		if (pCharacterVariationDB != null && pCharacterVariationDB.CharacterTypeMaterials != null)
		{
			Material mat;
            if (pCharacterVariationDB.CharacterTypeMaterials.TryGetValue(_characterType, out mat))
			{
				if (_IsHero)
				{
				   // The copy keeps the hero's texture and shader from changing the material
				   // shared by other characters of this type.
				   mat = new Material(mat);
				}

                if (!dynamicShdow)
					mat.shader = Shader.Find("Character/CharacterSurfaceShader_NoShadow");
				else
					mat.shader = Shader.Find("Character/CharacterSurfaceShader");

				if (mat.mainTexture == null || _IsHero)
				{
					CostumeConfigurator costumeConfig = StaticGameData.Instance.pCharacterVariationDB.GetCostumeConfigurator(aJerseyId);
					// A missing configuration is only logged; texture loading goes on with a null
					// configuration.
					if (costumeConfig == null)
					{
						Debug.LogError("Costume Config is null");
					}
					if (_IsHero)
					{
						// The coroutine runs first with the jersey id and front text joined as one
						// string. The synchronous call with the same string then supplies the
						// texture assigned to the copy.
						yield return StartCoroutine(CostumeLoader.Instance.LoadOrGenerateHeroTextureCorutine(aJerseyId + aFrontText, _characterType, costumeConfig, aFrontText, aBackText, aBackText2));
						mat.mainTexture = CostumeLoader.Instance.LoadOrGenerateHeroTexture(aJerseyId + aFrontText, _characterType, costumeConfig, aFrontText, aBackText, string.Empty);
					}
					else
					{
						yield return StartCoroutine(CostumeLoader.Instance.LoadOrGenerateTextureCorutine(aJerseyId + aFrontText, _characterType, costumeConfig, aFrontText, aBackText, aBackText2));
						mat.mainTexture = CostumeLoader.Instance.LoadOrGenerateTexture(aJerseyId + aFrontText, _characterType, costumeConfig, aFrontText, aBackText);
					}
					characterCostume.sharedMaterial = mat;
					success = true;
				}
				else
				{
					// The shared material already carries the texture made for the first character
					// of this type, so it is reused as is.
					characterCostume.sharedMaterial = mat;
					Debug.Log("CharacterVariation : Faile to load character configuration data !");
				}
			}
			else
			{
				Debug.Log(string.Format("CharacterVariation : Please set charater type {0} material", _characterType.ToString()));
			}
		}
	}
}
