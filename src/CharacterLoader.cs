/*
 * Spawns eleven batsman and eleven fielder placeholders when the component wakes. It also decides
 * night mode from the current stadium scene name, and in night mode gives every character and both
 * umpires a blob shadow bound to its root bone. The load coroutines later dress these instances
 * through the sibling CharacterVariation component, using the team's jersey and each cricketer's
 * looks. LoadBattingHero swaps one batsman slot for a fresh model chosen by model type, and
 * LoadBattingTeam then walks that array while skipping the hero slot. Every loader reads the
 * arrays that Awake fills and passes the negation of _NightMode as the dynamic-shadow flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ss;
using UnityEngine.SceneManagement;
using SsCommon.EnumStore;


// it is responsible for load specific attire & skintone for cricketer.
public class CharacterLoader : MonoBehaviour
{
	#region Fileds
	// Batsman prefab
	[SerializeField]
	private CricketCharacter _BatsManGO;
	/// <summary>
	/// Spawned instead of _BatsManGO for all eleven batsman slots when the game mode is OFFLINE.
	/// </summary>
	[SerializeField]
	private CricketCharacter _BatsManOfflineGO;
	/// <summary>
	/// Spawned once, for fielder slot 1. Its rig has an extra named child above MainRoot, and
	/// CreateShadowFor walks through that child when its wk flag is set.
	/// </summary>
	[SerializeField]
	private CricketCharacter _WickerKeeperGO;
	// Field player prefab
	[SerializeField]
	private CricketCharacter _FielderBowlerGO;

	// list of all the  batmans instanciated
	private GameObject[] mList_BatsmanGO;
    /// <summary>
    /// Filled only in night mode, with one shadow per batsman slot. Entries stay null otherwise,
    /// which is why LoadBattingHero checks before hiding one.
    /// </summary>
    private GameObject[] mList_BatsmanShadows;

    /// <summary>
    /// Scene objects, not spawned. In night mode Awake swaps the shaders on each umpire's first
    /// child and gives that child a shadow.
    /// </summary>
    [SerializeField]
    private GameObject mUmpireGO;

	[SerializeField]
	private GameObject mLegUmpireGO;

    /// <summary>
    /// Prefab for the blob shadow. Its UpdatePosition children are the parts that CreateShadowFor
    /// attaches to a character's root bone.
    /// </summary>
    [SerializeField]
    private GameObject _ShadowGO;
    /// <summary>
    /// Overwritten in Awake from the stadium scene name, so a value set in the inspector does not
    /// last.
    /// </summary>
    public bool _NightMode = false;

    // list of all the  fielders instanciated
    private GameObject[] mList_FielderGO;

	/// <summary>
	/// LoadBattingHero searches this list for the entry whose Type matches the requested model
	/// type. The list needs at least one entry, because element 0 is read as a default before the
	/// search.
	/// </summary>
	[SerializeField]
	private List<TelreliaModelContainer> _List_TelreliaModels;

	#endregion

	#region Properties
	public GameObject[] List_BatsmanGO
	{
		get { return mList_BatsmanGO; }
	}
	public GameObject[] List_FielderGO
	{
		get { return mList_FielderGO; }
	}
	public GameObject UmpireGO
    {
        get { return mUmpireGO; }
    }
	public GameObject LegUmpireGO
	{
		get { return mLegUmpireGO; }
	}

    public GameObject ShadowGO
    {
        get { return _ShadowGO; }
    }
    public List<TelreliaModelContainer> List_TelreliaModels
	{
		get
		{ 
			return _List_TelreliaModels;
		}
	}

    #endregion
    #region Functions
    /// <summary>
    /// Requires ProfileManager to already hold the current match data. Every spawned instance is
    /// parented under this loader, with world position not kept.
    /// </summary>
    void Awake()
    {
		// Batsmain (11)
		mList_BatsmanGO = new GameObject[11];
		// Fielders (11)
		mList_FielderGO = new GameObject[11];
        mList_BatsmanShadows = new GameObject[11];

        // A stadium scene name containing "_Night" turns night mode on; for example, a name
        // "X_Night" gives true.
        _NightMode = ProfileManager.Instance.GetCurrPlayingMatchData()._StadiumSceneName.Contains("_Night");

        // load fielder, with wickker keeper
        mList_FielderGO[1] = Instantiate(_WickerKeeperGO.gameObject, transform, false);
        if (_NightMode == true)
            CreateShadowFor(mList_FielderGO[1], true);
        // Slot 1 was already filled with the keeper above, so only the other ten slots get the
        // fielder/bowler prefab.
        for (int i = 0; i < 11; i++)
        {
            if (i != 1)
            {
                mList_FielderGO[i] = Instantiate(_FielderBowlerGO.gameObject, transform, false);
                if (_NightMode == true)
                    CreateShadowFor(mList_FielderGO[i], false);
            }
        }

        // load our batman
        for (int i = 0; i < 11; i++)
        {
			if (ProfileManager.Instance.GetCurrGameMode() == GameMode.OFFLINE)
			{
				mList_BatsmanGO[i] = Instantiate(_BatsManOfflineGO.gameObject, transform, false);
			}
			else
			{
				mList_BatsmanGO[i] = Instantiate(_BatsManGO.gameObject, transform, false);
			}
            if (_NightMode == true)
            {
                GameObject cShadow = CreateShadowFor(mList_BatsmanGO[i], false);
                // Kept so LoadBattingHero can hide the shadow of the placeholder it replaces.
                mList_BatsmanShadows[i] = cShadow; // used to disable swith
            }
        }

        // Both umpires use their first child as the rigged body. They get the no-shadow shaders
        // first and then a blob shadow.
        if (_NightMode == true)
        {
            ReplaceShadowMaterial(LegUmpireGO.transform.GetChild(0).gameObject);
            CreateShadowFor(LegUmpireGO.transform.GetChild(0).gameObject, false);

            ReplaceShadowMaterial(UmpireGO.transform.GetChild(0).gameObject);
            CreateShadowFor(UmpireGO.transform.GetChild(0).gameObject, false);
        }
    }

    /// <summary>
    /// Function to create shadow after game play starts(for stump umpire)
    /// </summary>
    /// <param name="go"></param>
    public void ShadowApplyForTelreliaModel(GameObject go)
    {
        // Takes the model's first child as the rigged body, the same convention Awake uses for the
        // umpires.
        if(_NightMode == true)
            CreateShadowFor(go.transform.GetChild(0).gameObject, false);
    }

    /// <summary>
    /// Switches the first material of each skinned mesh under go to the shader with the same name
    /// plus "_NoShadow"; for example, "A/B" becomes "A/B_NoShadow". Other material slots are left
    /// unchanged.
    /// </summary>
    private void ReplaceShadowMaterial(GameObject go)
    {
        SkinnedMeshRenderer[] meshRends = go.GetComponentsInChildren<SkinnedMeshRenderer>();
        for (int i = 0; i < meshRends.Length; i++)
        {
            meshRends[i].materials[0].shader = Shader.Find(meshRends[i].materials[0].shader.name + "_NoShadow");
        }
    }
    /// <summary>
    /// Spawns one shadow under this loader (not under the character) at local origin. It binds the
    /// shadow's UpdatePosition holders to the character's Root_J bone and returns the shadow.
    /// </summary>
    private GameObject CreateShadowFor( GameObject go, bool wk = false)
    {
        GameObject shadow = Instantiate(ShadowGO, this.transform);
        shadow.transform.localPosition = Vector3.zero;
        // The true argument includes inactive holders, since they are switched on below.
        UpdatePosition[] meshHolder = shadow.GetComponentsInChildren<UpdatePosition>(true);
        Transform parentBone; 
        if(wk)
            parentBone = go.transform.Find("ss_WKepper_508").Find("MainRoot").Find("Root_J");
        else
            parentBone = go.transform.Find("MainRoot").Find("Root_J");

        // When Root_J is not found, the holders are left in the state the prefab has them.
        for (int i = 0; i < meshHolder.Length; i++)
        {
            if (null != parentBone)
            {
                meshHolder[i].gameObject.SetActive(true);
                meshHolder[i].Attach(parentBone);
            }               
        }
        // The shadow is stored on the character only when a CricketCharacter sits on go itself.
        // The caller receives the shadow either way.
        var batCrickChar = go.GetComponent<CricketCharacter>();
        if (null != batCrickChar)
        {
            batCrickChar._BlobShadow = shadow;
        }
        return shadow;
    }

    /// <summary>
    /// Replaces the placeholder batsman at aHeroIndex with a fresh model and dresses it. Exits with
    /// an error log when no model in the list matches aTelreliaYear.
    /// </summary>
    public IEnumerator LoadBattingHero(TeamDataContainer aTeam, int aHeroIndex, TelreliaModelType aTelreliaYear = TelreliaModelType.Sixteen_Years, bool aIsTestMatch = false)
	{
		int indexHero = aHeroIndex;
		// Element 0 is only a placeholder; the model is used only when the search below sets
		// found.
		TelreliaModelContainer telreliaModel = List_TelreliaModels[0];
		bool found = false;
        bool dynamicShadow = !_NightMode;

        for (int i = 0; i < List_TelreliaModels.Count; i++)
		{
			if (List_TelreliaModels[i].Type == aTelreliaYear)
			{
				telreliaModel = List_TelreliaModels[i];
				found = true;
				break;
			}
		}

        // On failure the placeholder batsman stays active and undressed.
        if (found == false)
        {
            Debug.LogError("Loading Failed: telrelia model not found..");
            yield break;
        }

        GameObject cNewModel;

		//for left hand bating.
		if (ss.MainContoller.pInstance._LoadLefthanded)
		{
			cNewModel = Instantiate(_BatsManGO.gameObject);
		}
		else
		{
			cNewModel = Instantiate(telreliaModel.Prefab);
		}

		// Spawned with no parent, at the world origin with no rotation.
		cNewModel.transform.position = Vector3.zero;
        cNewModel.transform.rotation = Quaternion.identity;

        // The old placeholder is only deactivated, not destroyed, and the array slot now refers to
        // the new model.
        mList_BatsmanGO[indexHero].SetActive(false);
        mList_BatsmanGO[indexHero] = cNewModel;

        // Shadows exist only in night mode, so the slot may be null or missing.
        if(mList_BatsmanShadows != null && mList_BatsmanShadows.Length > indexHero && mList_BatsmanShadows[indexHero] != null)
            mList_BatsmanShadows[indexHero].SetActive(false);

		if (!ss.MainContoller.pInstance._LoadLefthanded)
		{
			// This path dresses only the costume, as a per-model copy, and the helmet. The fixed
			// strings go to CharacterVariation as the jersey back texts.
			yield return StartCoroutine(GetComponent<CharacterVariation>().ApplyOnlyForHero(mList_BatsmanGO[indexHero].GetComponentInChildren<CricketCharacter>(), 
                                                                                            aTeam._JersyId, aTeam.GetCricketer(indexHero), aTelreliaYear,
																							aIsTestMatch, dynamicShadow, aTeam._JsersyDisplayName, "SELMEVEX", "10"));
		}
		else
		{
			yield return StartCoroutine(GetComponent<CharacterVariation>().Apply(mList_BatsmanGO[indexHero].GetComponentInChildren<CricketCharacter>(), 
                                                        aTeam._JersyId, aTeam.GetCricketer(indexHero), dynamicShadow, false, aTeam._JsersyDisplayName,
																				aTeam._JsersyDisplayName, string.Empty));
		}
	}

	public IEnumerator LoadBattingTeam(TeamDataContainer aTeam, int aHeroIndex, TelreliaModelType aTelreliaYear = TelreliaModelType.Sixteen_Years, bool aIsTestMatch = false)
	{
        bool dynamicShadow = !_NightMode;
        // All eleven slots are visited. The hero slot is skipped for dressing but still renamed,
        // so whatever model LoadBattingHero left there receives the name too.
        for (int i = 0; i < mList_BatsmanGO.Length; i++)
		{
			if (i != aHeroIndex)
			{
				yield return StartCoroutine(GetComponent<CharacterVariation>().Apply(mList_BatsmanGO[i].GetComponentInChildren<CricketCharacter>(), 
                                        aTeam._JersyId, aTeam.GetCricketer(i), dynamicShadow, false, aTeam._JsersyDisplayName, aTeam._JsersyDisplayName, string.Empty));
			}
			// For example, a cricketer named "A" at slot 3 gives "A_index_3".
			mList_BatsmanGO[i].name = aTeam.GetCricketer(i)._Name + "_index_" + i;
		}
	}

	/// <summary>
	/// Dresses each fielder from the cricketer at the same index, so team cricketer 1 goes to the
	/// keeper model. The team must give a cricketer for each of the eleven indices.
	/// CricketCharacter is read from the root here, while the batsman loaders search children.
	/// </summary>
	public IEnumerator LoadBowlingTeam(TeamDataContainer aTeam)
	{
        bool dynamic = !_NightMode;
        for (int i = 0; i < mList_FielderGO.Length; i++)
		{
			yield return StartCoroutine(GetComponent<CharacterVariation>().Apply(mList_FielderGO[i].GetComponent<CricketCharacter>(),
																					aTeam._JersyId, aTeam.GetCricketer(i), dynamic, false, aTeam._JsersyDisplayName,
																					aTeam._JsersyDisplayName, string.Empty));

			mList_FielderGO[i].name = aTeam.GetCricketer(i)._Name + "_index_" + i;
		}
	}
    #endregion

    #region TelreliaModelContainer
    /// <summary>
    /// Inspector-editable pair of a model type and the prefab spawned for it.
    /// </summary>
    [System.Serializable]
    public struct TelreliaModelContainer
	{
		[SerializeField]
		private TelreliaModelType _ModelType;
		[SerializeField]
		private GameObject _Prefab;

		public TelreliaModelType Type
		{
			get
			{
				return _ModelType;
			}
		}
		public GameObject Prefab
		{
			get
			{
				return _Prefab;
			}
		}
	} 
	#endregion

}
