/*
 * Holds the game's static data tables. Each is read through FileManager as JSON, parsed with
 * JsonHelper, and kept in the lists and dictionaries that the getters below read. A caller starts
 * a Fetch group, which hands each table's URL and Fill method to AddDownloadedData; that runs the
 * Fill method once, and the file callback later marks the table done in mLoadingList. The matching
 * Fetch...Success check returns true only when every table in its group is registered and done.
 * ResetAllDataHolders empties the holders and the registry so groups can be fetched again.
 * Quick-play settings and a fixed set of season cricketers are built in code.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StaticGameData : MonoBehaviour
{
	public static StoreProductData PendingIAP;
	
	/// <summary>
	/// Each ...URL field is a path without an extension: the Fill methods append ".json" (the
	/// bad-words list uses ".txt") before passing it to FileManager.GetFileData. The same string is
	/// also the key into mLoadingList, so two fields holding the same value would share one entry
	/// and only the first Fill method registered for it would run.
	/// </summary>
	public string _LevelUpDBURL;
    public string _EventModePlayerCricketerDBURL;
    public string _EventModeOpponentCricketerDBURL;
    public string _EventModdeOppTeamDBURL;
    public string _EventModdeGlobalDataURL;
    public string _EventModeCricketerStaminaDBURL;
    public string _NotificationDBURL;
    public string _LegendaryCrickterDBURL;
	public string _LegendaryTeamDBURL;
    public string _LegendaryMatchDBURL;
    public string _LegendarySetOfMatchesDBURL;
    public string _LegendaryEventDBURL;
    public string _LegendaryWinReputationDBURL;
    public string _LegendaryLoseReputationDBURL;
    public string _QuickMatchBaserRewardDBURL;
    public string _GlobalDBURL;
    public string _BowlingBucketDBURL;
	public string _TipDBURL;
    public string _StoreDBURL;
    public string _AIScoreLogicDBURL;
    public string _BatZonePowerDBURL;
    public string _DynamicMatchSummaryDBURL;
    public string _RunRateMatchSummaryDBURL;
	public string _BadwordsDBURL;
	public string _AdDataDBURL;
    public string _OfflineCricketerDBURL;
    public string _OfflineTeamDBURL;
    public string _OfflineFixtureBDURL;
    public string _SeasonModeDBURL;

	/// <summary>
	/// Every JSON Fill method passes this flag to FileManager.GetFileData except
	/// FillNotificationData, which always passes false; the bad-words read passes false as well.
	/// </summary>
	public bool _Encrypted = true;

    /// <summary>
    /// Set in Awake and returned by Instance. Instance stays null until some StaticGameData has
    /// woken, and a later Awake replaces the earlier reference.
    /// </summary>
    private static StaticGameData sInstance;

    /// <summary>
    /// FillGlobalData replaces this with the first element of the global table, overwriting any
    /// value assigned in the Inspector.
    /// </summary>
    [SerializeField]private GlobalData mGlobalDataInstance;

    public FtueParams _FTUEParam;
    public EventSpecificFTUE _EventSpecificFTUE;

    /// <summary>
    /// The cricketer lists are replaced by fresh empty lists when their Fill method starts, then
    /// filled in file order when the file callback arrives. GetCricketerInfo and GetCircketerData
    /// choose among them by game mode.
    /// </summary>
    [SerializeField]
    List<Cricketer> mList_LegendaryCricketerData;
    [SerializeField]
    List<Cricketer> mList_EventModePlayerCricketerData;
    [SerializeField]
    List<Cricketer> mList_EventModeOpponentCricketerData;
    [SerializeField]
    List<Cricketer> mList_OfflineCricketerData;
    [SerializeField]
    List<CricketerStaminaInfo> mList_EvnetModeCricketerStaminaInfo;

    [SerializeField]
    List<NotificationsInfo> mList_NotificationData;

    [SerializeField]
    EventModeGlobalData mEventModeGlobalData;

    /// <summary>
    /// Team tables are keyed by _TeamId. A second team with an id already present makes
    /// Dictionary.Add throw inside the Fill callback, and the table is then never marked done.
    /// </summary>
    Dictionary<int, TeamDataContainer> mDict_LegendaryTeamData;

    /// <summary>
    /// Serves both EVENT and QuickPlay lookups in GetTeamInfo, and it is the table that GetTeamIds
    /// and GetQuickPlayTeamInfo expose for QuickPlay.
    /// </summary>
    [SerializeField]Dictionary<int, TeamDataContainer> mDist_EventModeOppoTeamData;
    Dictionary<int, TeamDataContainer> mDist_OffilenTeamData;

    /// <summary>
    /// Kept as the parsed array. ResetAllDataHolders sets it to null, and
    /// GetOfflineModeFixtureDataAtIndex treats that the same as an index out of range.
    /// </summary>
    [SerializeField]OfflineModeFixtureData[] mList_OfflineModeFixtureData;

    [SerializeField]
    List<LegendaryModeMatchData> mList_LegendaryMatchData;
    [SerializeField]
    List<LegendaryModeEventData> mList_LegendaryEventData;
    [SerializeField]
    List<LegendaryModeSetOfMatchData> mList_LegendarySetOfMatchesData;
    [SerializeField]
    List<LegendaryModeWinReputationData> mList_LegendaryModeWinReputationData;
    [SerializeField]
    List<LegendaryModeLoseReputationData> mList_LegendaryModeLoseReputationData;
    /// <summary>
    /// Maps a bucket id to its delivery id array, copied straight from each BowlingBucketData row
    /// by FillBowlingBucketDict.
    /// </summary>
    [SerializeField]
    Dictionary<string, string[]> mDict_BowlingBucketData;
    [SerializeField]
    List<LevelUpData> mList_LevelUpData;

    /// <summary>
    /// Held as the parsed array. ResetAllDataHolders sets it to null, and GetTipInfo and
    /// GetTipInfoCount read it without a null check, so they need FillTipList to have completed
    /// again.
    /// </summary>
    [SerializeField]
    TipData[] mList_TipData;

    [SerializeField]
    List<AIScoreCalculationData> mList_AIScoreCalculationData;
    Dictionary<string, BatZonePowerData> mDict_BatZonePoweData;

    [SerializeField]
    List<AdvertsData> mList_AdvertsData;

    /// <summary>
    /// The store holders are views of one parsed file: products grouped by _Category, all products
    /// in file order, in-app products only, and lookups by _ProductId and by _BackendInventoryID.
    /// FillStoreProductList rebuilds all of them from that single read.
    /// </summary>
    Dictionary<string, List<StoreProductData>> mDict_StoreProductListByCategory;
    [SerializeField]
    List<StoreProductData> mList_AllStoreProduct;
    List<StoreProductData> mList_IapProduct;
    Dictionary<int, StoreProductData> mDict_StoreProduct;
    Dictionary<string, StoreProductData> mDict_StoreProductWithKeyBackendId;

    /// <summary>
    /// Dynamic summaries are kept twice: grouped by _Stadium for GetDynamicMatchSummaryList, and as
    /// one flat list in file order.
    /// </summary>
    Dictionary<string, List<DynamicMatchSummary>> mDict_DynamicmatchSummeryData;
    List<DynamicMatchSummary> mList_DynamicMatchSummary; 

    List<RunRateMatchSummary> mList_RunRateMatchSummary;

    /// <summary>
    /// Set by LoadCharacterDB. FetchCharacterVariationDataSuccess reports success only once this is
    /// non-null.
    /// </summary>
    CharacterVariationDB mCharacterVariationDB;


    /// <summary>
    /// Can come from the Inspector, from the pCutSceneDBRef setter, or from LoadCutSceneDB.
    /// </summary>
    [SerializeField] CutSceneDB mCutSceneDBRef;

    ResourceRequest mCharaDBResReq;
    ResourceRequest mCUtSceneResReq;

    /// <summary>
    /// Keyed by the URL field value, not by the file name. AddDownloadedData ignores a URL that is
    /// already present, so each table is loaded at most once per instance. ResetAllDataHolders
    /// also removes these entries, so the tables can be fetched again after it.
    /// </summary>
    Dictionary<string, LoadingData> mLoadingList = new Dictionary<string, LoadingData>();

    public static StaticGameData Instance 
    {
        get { return sInstance; }
    }
    public GlobalData pGlobalDataInstance { get { return mGlobalDataInstance; } }
    public FtueParams pFTUEParam
    {
        get { return _FTUEParam; }
    }
    public EventSpecificFTUE pEventSpecificFTUE
    {
        get { return _EventSpecificFTUE; }
    }
    public CharacterVariationDB pCharacterVariationDB
    {
         get { return mCharacterVariationDB; }
    }

    public CutSceneDB pCutSceneDBRef
    {
        get { return mCutSceneDBRef; }
        set{mCutSceneDBRef = value;}
    }
 
    /// <summary>
    /// While FillEventModeGlobalData waits for its file, this holds an empty EventModeGlobalData.
    /// After ResetAllDataHolders it is null until that table is fetched again.
    /// </summary>
    public EventModeGlobalData pEventModeGlobalData { get { return mEventModeGlobalData; } }

    public List<NotificationsInfo> pNotificationData { get { return mList_NotificationData; } }

    /// <summary>
    /// Every StaticGameData that wakes overwrites the static reference, so Instance points at the
    /// most recent one.
    /// </summary>
    private void Awake()
    {
        sInstance = this;
    }

    /// <summary>
    /// Clears the holders in place, but sets mEventModeGlobalData, the fixture array and the tip
    /// array to null. Clearing mLoadingList lets the Fetch groups register and load every table
    /// again, and all Success checks return false until they do. The season mode data, the
    /// character variation DB and the cut-scene DB are not touched here. Every list and dictionary
    /// cleared here has to exist already, which holds once its Fill method has run.
    /// </summary>
    public void ResetAllDataHolders()
    {
        mList_LegendaryCricketerData.Clear();
        mList_EventModePlayerCricketerData.Clear();
        mList_EventModeOpponentCricketerData.Clear();
        mList_OfflineCricketerData.Clear();
        mList_EvnetModeCricketerStaminaInfo.Clear();
        mList_NotificationData.Clear();

        mEventModeGlobalData = null;

        mDict_LegendaryTeamData.Clear();
        mDist_EventModeOppoTeamData.Clear();
        mDist_OffilenTeamData.Clear();

        mList_OfflineModeFixtureData = null;

        mList_LegendaryMatchData.Clear();
        mList_LegendaryEventData.Clear();
        mList_LegendarySetOfMatchesData.Clear();
        mList_LegendaryModeWinReputationData.Clear();
        mList_LegendaryModeLoseReputationData.Clear();

        mDict_BowlingBucketData.Clear();
        mList_LevelUpData.Clear();
        mList_TipData = null;
        mList_AIScoreCalculationData.Clear();
        mDict_BatZonePoweData.Clear();
        mList_AdvertsData.Clear();

        mDict_StoreProductListByCategory.Clear();
        mList_AllStoreProduct.Clear();
        mList_IapProduct.Clear();
        mDict_StoreProduct.Clear();
        mDict_StoreProductWithKeyBackendId.Clear();
        mDict_DynamicmatchSummeryData.Clear();
        mList_DynamicMatchSummary.Clear();
        mList_RunRateMatchSummary.Clear();
        mLoadingList.Clear();
    }

    /// <summary>
    /// Registers a table under its URL and starts LoadData, which calls aMethod at once. A URL
    /// already in mLoadingList is ignored even if its load has not finished. This is how the event
    /// group reuses the opponent team table that the initial group also requests.
    /// </summary>
    public void AddDownloadedData(string url, DownloadDelegate aMethod)
    {
		Debug.Log(" url = "+url);
        if(!mLoadingList.ContainsKey(url))
        {
            LoadingData data = new LoadingData(aMethod);
            mLoadingList.Add(url, data);
            StartCoroutine(LoadData(data));
        }
    }
    public delegate void DownloadDelegate();
    /// <summary>
    /// _Done is set to true only by the Fill callbacks, and nothing sets it back to false. A fresh
    /// load therefore needs a new entry, which ResetAllDataHolders makes possible by clearing the
    /// registry.
    /// </summary>
    public class LoadingData
    {
        public DownloadDelegate _Method;
        public bool _Done;

        public LoadingData(DownloadDelegate aMethod)
        {
            _Method = aMethod;
            _Done = false;
        }
    }

    /// <summary>
    /// StartCoroutine runs this body up to its first yield immediately, so the Fill method is
    /// called while AddDownloadedData is still running. The file read itself happens in the
    /// coroutine that the Fill method starts. A new entry always has _Done false, so the check
    /// never skips it here.
    /// </summary>
    IEnumerator LoadData(LoadingData inData)
    {
        if (!inData._Done)
        {
            if(inData._Method != null)
            {
                inData._Method();
            }
        }
        yield return null;

    }

    /// <summary>
    /// Loads from Resources asynchronously; the request is done once the yield resumes. If no asset
    /// exists at that path, the asset is null, pCharacterVariationDB stays null and
    /// FetchCharacterVariationDataSuccess keeps returning false.
    /// </summary>
    public IEnumerator LoadCharacterDB()
    {
        ResourceRequest mCharaDBResReq = Resources.LoadAsync<CharacterVariationDB>("TeamCostume/pfCharacterVariationDB");
        yield return mCharaDBResReq;
        if (mCharaDBResReq.isDone)
        {
            mCharacterVariationDB = (CharacterVariationDB)mCharaDBResReq.asset;
        }
   }

    /// <summary>
    /// Runs only when a caller starts it as a coroutine. It has no mLoadingList entry, so the way
    /// to see that it has finished is pCutSceneDBRef becoming non-null.
    /// </summary>
    public IEnumerator LoadCutSceneDB()
    {
        mCUtSceneResReq = Resources.LoadAsync<CutSceneDB>("CutScene/pfCutSceneDB");
        yield return mCUtSceneResReq;
        if (mCUtSceneResReq.isDone)
        {
            mCutSceneDBRef = (CutSceneDB)mCUtSceneResReq.asset;
        }
    }

    /// <summary>
    /// Every Fill method follows the same pattern. It replaces its holder, then starts
    /// FileManager.GetFileData with the table path plus ".json". In the callback it parses and
    /// stores the text, then sets _Done on the mLoadingList entry keyed by the same URL field.
    /// Because of that lookup, a Fill method has to be started through AddDownloadedData; run on
    /// its own, its callback finds no entry and throws KeyNotFoundException.
    /// </summary>
    void FillOfflineCricketerData()
    {
        mList_OfflineCricketerData = new List<Cricketer>();
        string dataString = string.Empty;
        StartCoroutine(FileManager.Instance.GetFileData(dataString, _OfflineCricketerDBURL + ".json", _Encrypted, (string str) =>
        {
            Cricketer[] data = JsonHelper.FromJson<Cricketer>(str);
            for (int i = 0; i < data.Length; i++)
            {
                mList_OfflineCricketerData.Add(data[i]);
            }
            mLoadingList[_OfflineCricketerDBURL]._Done = true;
        }));
    }

    void FillOfflineTeamData()
    {
        mDist_OffilenTeamData = new Dictionary<int, TeamDataContainer>();
        string dataString = string.Empty;
        StartCoroutine(FileManager.Instance.GetFileData(dataString, _OfflineTeamDBURL + ".json", _Encrypted, (string str) =>
        {

            TeamDataContainer[] data = JsonHelper.FromJson<TeamDataContainer>(str);
            for (int i = 0; i < data.Length; i++)
            {
                // Every team is tagged GameMode.LEGEND, whichever table it was read from; the
                // event opponent and legendary team loaders do the same.
                data[i]._GameMode = GameMode.LEGEND;
                mDist_OffilenTeamData.Add(data[i]._TeamId, data[i]);
            }
            mLoadingList[_OfflineTeamDBURL]._Done = true;
        }));
    }

    void FillOfflineFixtureData()
    {
        string dataString = string.Empty;
        StartCoroutine(FileManager.Instance.GetFileData(dataString, _OfflineFixtureBDURL + ".json", _Encrypted, (string str) =>
        {
            // The parsed array is stored directly, without copying it into a list.
            mList_OfflineModeFixtureData = JsonHelper.FromJson<OfflineModeFixtureData>(str);
            mLoadingList[_OfflineFixtureBDURL]._Done = true;
        }));
    }

    /// <summary>
    /// The season's settings: dates, fixtures, milestones, team ids and the change-team price.
    /// </summary>
    void FillSeasonModeData()
    {
        string dataString = string.Empty;
        StartCoroutine(FileManager.Instance.GetFileData(dataString, _SeasonModeDBURL + ".json", _Encrypted, (string str) =>
        {
            // Uses JsonUtility on a single object, where the other tables read arrays through
            // JsonHelper. The result replaces any default that GetSeasonModeData created before
            // the file arrived.
            mSeasonModeData = JsonUtility.FromJson<SeasonModeData>(str);
            mLoadingList[_SeasonModeDBURL]._Done = true;
        }));
    }

    void FillStoreProductList()
    {
        if (FileManager.Instance == null)
        {
            Debug.LogError("ERROR: FileManager.Instance not found");
        }
        // The four holders are recreated before the read starts, so until the callback runs, the
        // getters see empty collections rather than the previous store data.
        mDict_StoreProductListByCategory = new Dictionary<string, List<StoreProductData>>();
        mList_AllStoreProduct = new List<StoreProductData>();
        mDict_StoreProduct = new Dictionary<int, StoreProductData>();
        mDict_StoreProductWithKeyBackendId = new Dictionary<string, StoreProductData>();

        string dataString = string.Empty;

        StartCoroutine(FileManager.Instance.GetFileData(dataString, _StoreDBURL + ".json", _Encrypted, (string str) =>
        {
            StoreProductData[] data = JsonHelper.FromJson<StoreProductData>(str);
            for (int i = 0; i < data.Length; i++)
            {
                // Example: products in categories A, B, A produce two category lists, A with two
                // products and B with one. All three also go into the flat list in file order.
                if (false == mDict_StoreProductListByCategory.ContainsKey(data[i]._Category))
                {
                    mDict_StoreProductListByCategory.Add(data[i]._Category, new List<StoreProductData>());
                }
                mDict_StoreProductListByCategory[data[i]._Category].Add(data[i]);
                mList_AllStoreProduct.Add(data[i]);
                // Dictionary.Add throws on a repeated _ProductId or _BackendInventoryID. That
                // stops the callback before _Done is set, so FetchInitiaLaunchDataSuccess keeps
                // returning false.
                mDict_StoreProduct.Add(data[i]._ProductId, data[i]);
                mDict_StoreProductWithKeyBackendId.Add(data[i]._BackendInventoryID, data[i]);
            }

            // The in-app list is built from the category groups, so it follows the dictionary's
            // category order rather than file position. A product counts only when _PurchaseVia is
            // IN_APP.
            mList_IapProduct = new List<StoreProductData>();
            foreach (var item in mDict_StoreProductListByCategory)
            {
                for (int i = 0; i < item.Value.Count; i++)
                {
                    if (item.Value[i]._PurchaseVia == StoreProductData.ConsumeVia.IN_APP)
                    {
                        mList_IapProduct.Add(item.Value[i]);
                    }
                }
            }
            mLoadingList[_StoreDBURL]._Done = true;
        }));
    }

    void FillTipList()
    {
        string dataString = string.Empty;

        StartCoroutine(FileManager.Instance.GetFileData(dataString, _TipDBURL + ".json", _Encrypted, (string str) =>
        {
            mList_TipData = JsonHelper.FromJson<TipData>(str);

            mLoadingList[_TipDBURL]._Done = true;
        }));
    }
    void FillGlobalData()
    {
        string dataString = string.Empty;

        StartCoroutine(FileManager.Instance.GetFileData(dataString, _GlobalDBURL + ".json", _Encrypted, (string str) =>
        {
            GlobalData[] data = JsonHelper.FromJson<GlobalData>(str);
            // Only the first element of the parsed array is kept. An empty array makes data[0]
            // throw before the table is marked done.
            mGlobalDataInstance = data[0];

            mLoadingList[_GlobalDBURL]._Done = true;
        }));
    }

    void FillLevelUpData()
    {
        string dataString = string.Empty;

        StartCoroutine(FileManager.Instance.GetFileData(dataString, _LevelUpDBURL + ".json", _Encrypted, (string str) =>
        {
            // This list is created inside the callback, unlike most Fill methods. Until the file
            // arrives, the getters keep reading whatever list was there before.
            mList_LevelUpData = new List<LevelUpData>();
            LevelUpData[] data = JsonHelper.FromJson<LevelUpData>(str);

            for(int i = 0; i < data.Length; i++)
            {
                mList_LevelUpData.Add(data[i]);
            }

            mLoadingList[_LevelUpDBURL]._Done = true;
        }));
    }
    void FillPlayerCricketerListEventMode()
    {
        mList_EventModePlayerCricketerData = new List<Cricketer>();

        string dataString = string.Empty;
        StartCoroutine(FileManager.Instance.GetFileData(dataString, _EventModePlayerCricketerDBURL + ".json", _Encrypted, (string str) =>
        {
            // Logs the whole raw text of the file before parsing it.
            Debug.Log("FillPlayerCricketerListEventMode:" + str);
            Cricketer[] data = JsonHelper.FromJson<Cricketer>(str);

            for(int i = 0; i < data.Length; i++)
            {
                mList_EventModePlayerCricketerData.Add(data[i]);
            }

            mLoadingList[_EventModePlayerCricketerDBURL]._Done = true;
        }));
    }

    void FillOpponentCricketerListEventMode()
    {
        mList_EventModeOpponentCricketerData = new List<Cricketer>();

        string dataString = string.Empty;
        StartCoroutine(FileManager.Instance.GetFileData(dataString, _EventModeOpponentCricketerDBURL + ".json", _Encrypted, (string str) =>
        {
            Debug.Log("FillOpponentCricketerListEventMode:" + str);
            Cricketer[] data = JsonHelper.FromJson<Cricketer>(str);

            for (int i = 0; i < data.Length; i++)
            {
                mList_EventModeOpponentCricketerData.Add(data[i]);
            }

            mLoadingList[_EventModeOpponentCricketerDBURL]._Done = true;
        }));
    }
    void FillEventModeCricketerStaminData()
    {
        mList_EvnetModeCricketerStaminaInfo = new List<CricketerStaminaInfo>();
        string dataString = string.Empty;
        StartCoroutine(FileManager.Instance.GetFileData(dataString, _EventModeCricketerStaminaDBURL + ".json", _Encrypted, (string str) =>
        {
            Debug.Log("FillOpponentCricketerListEventMode:" + str);
            CricketerStaminaInfo[] data = JsonHelper.FromJson<CricketerStaminaInfo>(str);
            for (int i = 0; i < data.Length; i++)
            {
                mList_EvnetModeCricketerStaminaInfo.Add(data[i]);
            }

            mLoadingList[_EventModeCricketerStaminaDBURL]._Done = true;
        }));
    }

    void FillNotificationData()
    {
        mList_NotificationData = new List<NotificationsInfo>();
        string dataString = string.Empty;
        // Always read unencrypted, whatever _Encrypted says.
        StartCoroutine(FileManager.Instance.GetFileData(dataString, _NotificationDBURL + ".json", false, (string str) =>
        {
            Debug.Log("FillOpponentCricketerListEventMode:" + str);
            NotificationsInfo[] data = JsonHelper.FromJson<NotificationsInfo>(str);
            for (int i = 0; i < data.Length; i++)
            {
                mList_NotificationData.Add(data[i]);
            }

            mLoadingList[_NotificationDBURL]._Done = true;
        }));
    }

    void FillEventModeGlobalData()
    {
        // The placeholder gives pEventModeGlobalData a non-null value while loading. The callback
        // replaces it with the first parsed element, which must exist.
        mEventModeGlobalData = new EventModeGlobalData();
        string dataString = string.Empty;
        StartCoroutine(FileManager.Instance.GetFileData(dataString, _EventModdeGlobalDataURL + ".json", _Encrypted, (string str) =>
        {
            EventModeGlobalData[] data = JsonHelper.FromJson<EventModeGlobalData>(str);

            mEventModeGlobalData = data[0];

            mLoadingList[_EventModdeGlobalDataURL]._Done = true;
        }));
    }

    void FillEventModeAIScoreCalculationData()
    {
        mList_AIScoreCalculationData = new List<AIScoreCalculationData>();
        string dataString = string.Empty;
        StartCoroutine(FileManager.Instance.GetFileData(dataString, _AIScoreLogicDBURL + ".json", _Encrypted, (string str) =>
        {
            AIScoreCalculationData[] data = JsonHelper.FromJson<AIScoreCalculationData>(str);

            for (int i = 0; i < data.Length; i++)
            {
                mList_AIScoreCalculationData.Add(data[i]);
            }

            mLoadingList[_AIScoreLogicDBURL]._Done = true;
        }));
    }

    void FillEventModeBatZonePowerData()
    {
        mDict_BatZonePoweData = new Dictionary<string, BatZonePowerData>();
        string dataString = string.Empty;
        StartCoroutine(FileManager.Instance.GetFileData(dataString, _BatZonePowerDBURL + ".json", _Encrypted, (string str) =>
        {
            BatZonePowerData[] data = JsonHelper.FromJson<BatZonePowerData>(str);

            for (int i = 0; i < data.Length; i++)
            {
                // Keyed by _BatsmanType, the key GetBatZonePowerData expects; a repeated batsman
                // type throws here.
                mDict_BatZonePoweData.Add(data[i]._BatsmanType,data[i]);
            }

            mLoadingList[_BatZonePowerDBURL]._Done = true;
        }));
    }

    void FillEventModeOpponentTeamData()
    {
        mDist_EventModeOppoTeamData = new Dictionary<int, TeamDataContainer>();
        string dataString = string.Empty;
        StartCoroutine(FileManager.Instance.GetFileData(dataString, _EventModdeOppTeamDBURL + ".json", _Encrypted, (string str) =>
        {
            TeamDataContainer[] data = JsonHelper.FromJson<TeamDataContainer>(str);

            for (int i = 0; i < data.Length; i++)
            {
                // This table is also the QuickPlay team source, so QuickPlay teams carry the
                // LEGEND tag as well.
                data[i]._GameMode = GameMode.LEGEND;
                mDist_EventModeOppoTeamData.Add(data[i]._TeamId, data[i]);
            }

            mLoadingList[_EventModdeOppTeamDBURL]._Done = true;
        }));
    }

    void FillCricketerListLegendaryMode()
    {
        mList_LegendaryCricketerData = new List<Cricketer>();

        string dataString = string.Empty;
        StartCoroutine(FileManager.Instance.GetFileData(dataString, _LegendaryCrickterDBURL + ".json", _Encrypted, (string str) =>
        {
            Cricketer[] data = JsonHelper.FromJson<Cricketer>(str);
            for (int i = 0; i < data.Length; i++)
            {
                mList_LegendaryCricketerData.Add(data[i]);
            }
            mLoadingList[_LegendaryCrickterDBURL]._Done = true;

        }));
    }

    void FillLegendaryTeamData()
    {
        mDict_LegendaryTeamData = new Dictionary<int, TeamDataContainer>();

        string dataString = string.Empty;
        StartCoroutine(FileManager.Instance.GetFileData(dataString, _LegendaryTeamDBURL + ".json", _Encrypted, (string str) =>
        {
            TeamDataContainer[] data = JsonHelper.FromJson<TeamDataContainer>(str);
            for (int i = 0; i < data.Length; i++)
            {
                data[i]._GameMode = GameMode.LEGEND;
                mDict_LegendaryTeamData.Add(data[i]._TeamId, data[i]);
            }
            mLoadingList[_LegendaryTeamDBURL]._Done = true;

        }));
    }

    void FillLegendaryMatchesList()
    {
        mList_LegendaryMatchData = new List<LegendaryModeMatchData>();
		
		string dataString = string.Empty;
        StartCoroutine(FileManager.Instance.GetFileData(dataString, _LegendaryMatchDBURL + ".json", _Encrypted, (string str) =>
        {
            LegendaryModeMatchData[] data = JsonHelper.FromJson<LegendaryModeMatchData>(str);
            for (int i = 0; i < data.Length; i++)
            {
                mList_LegendaryMatchData.Add(data[i]);
            }
            mLoadingList[_LegendaryMatchDBURL]._Done = true;

        }));
    }

    void FillLegendaryEventList()
    {
        mList_LegendaryEventData = new List<LegendaryModeEventData>();
        string dataString = string.Empty;
        StartCoroutine(FileManager.Instance.GetFileData(dataString, _LegendaryEventDBURL + ".json", _Encrypted, (string str) =>
        {
            LegendaryModeEventData[] data = JsonHelper.FromJson<LegendaryModeEventData>(str);
            for (int i = 0; i < data.Length; i++)
            {
                mList_LegendaryEventData.Add(data[i]);
            }
            mLoadingList[_LegendaryEventDBURL]._Done = true;

        }));
    }

    void FillLegendaryMatchesSetsList()
    {
        mList_LegendarySetOfMatchesData = new List<LegendaryModeSetOfMatchData>();
        string dataString = string.Empty;
        StartCoroutine(FileManager.Instance.GetFileData(dataString, _LegendarySetOfMatchesDBURL + ".json", _Encrypted, (string str) =>
        {
            LegendaryModeSetOfMatchData[] data = JsonHelper.FromJson<LegendaryModeSetOfMatchData>(str);
            for (int i = 0; i < data.Length; i++)
            {
                mList_LegendarySetOfMatchesData.Add(data[i]);
            }
            mLoadingList[_LegendarySetOfMatchesDBURL]._Done = true;

        }));
    }

    void FillLegendaryWinReputationList()
    {
        mList_LegendaryModeWinReputationData = new List<LegendaryModeWinReputationData>();
        string dataString = string.Empty;
        StartCoroutine(FileManager.Instance.GetFileData(dataString, _LegendaryWinReputationDBURL + ".json", _Encrypted, (string str) =>
        {
            LegendaryModeWinReputationData[] data = JsonHelper.FromJson<LegendaryModeWinReputationData>(str);
            // Sorted with the type's descending comparer before copying. Index 0 of the held list
            // is therefore the first element in that order, and GetLegendaryModeWinReputationInfo
            // reads by that position.
            System.Array.Sort(data, LegendaryModeWinReputationData.GetDescendingComparer());
            for (int i = 0; i < data.Length; i++)
            {
                mList_LegendaryModeWinReputationData.Add(data[i]);
            }
            mLoadingList[_LegendaryWinReputationDBURL]._Done = true;

        }));
    }

    void FillLegendaryLoseReputationList()
    {
        mList_LegendaryModeLoseReputationData = new List<LegendaryModeLoseReputationData>();
        string dataString = string.Empty;
        StartCoroutine(FileManager.Instance.GetFileData(dataString, _LegendaryLoseReputationDBURL + ".json", _Encrypted, (string str) =>
        {
            LegendaryModeLoseReputationData[] data = JsonHelper.FromJson<LegendaryModeLoseReputationData>(str);
            // Same ordering rule as the win table: the held list follows the type's descending
            // comparer, not file order.
            System.Array.Sort(data, LegendaryModeLoseReputationData.GetDescendingComparer());
            for (int i = 0; i < data.Length; i++)
            {
                mList_LegendaryModeLoseReputationData.Add(data[i]);
            }
            mLoadingList[_LegendaryLoseReputationDBURL]._Done = true;

        }));
    }
    void FillBowlingBucketDict()
    {
        mDict_BowlingBucketData = new Dictionary<string, string[]>();
        string dataString = string.Empty;
        StartCoroutine(FileManager.Instance.GetFileData(dataString, _BowlingBucketDBURL + ".json", _Encrypted, (string str) =>
        {
            BowlingBucketData[] data = JsonHelper.FromJson<BowlingBucketData>(str);
            for (int i = 0; i < data.Length; i++)
            {
                // BucketId becomes the key and DeliveryIDs the value. A repeated BucketId throws
                // and leaves the table not done.
                mDict_BowlingBucketData.Add(data[i].BucketId, data[i].DeliveryIDs);
            }
            mLoadingList[_BowlingBucketDBURL]._Done = true;
        }));
    }

    void FillDynamicMatchSummaryList()
    {
        if (FileManager.Instance == null)
        {
            Debug.LogError("ERROR: FileManager.Instance not found");
        }
        mDict_DynamicmatchSummeryData = new Dictionary<string, List<DynamicMatchSummary>>();
        mList_DynamicMatchSummary = new List<DynamicMatchSummary>();

        string dataString = string.Empty;

        StartCoroutine(FileManager.Instance.GetFileData(dataString, _DynamicMatchSummaryDBURL + ".json",  _Encrypted, (string str) =>
        {
            DynamicMatchSummary[] data = JsonHelper.FromJson<DynamicMatchSummary>(str);
            for (int i = 0; i < data.Length; i++)
            {
                // Summaries are grouped by the exact _Stadium string. The first summary for a
                // stadium creates that stadium's list, and later ones are appended in file order.
                if (false == mDict_DynamicmatchSummeryData.ContainsKey(data[i]._Stadium))
                {
                    mDict_DynamicmatchSummeryData.Add(data[i]._Stadium,new List<DynamicMatchSummary>());
                }
                mDict_DynamicmatchSummeryData[data[i]._Stadium].Add(data[i]);
                mList_DynamicMatchSummary.Add(data[i]);
            }

            mLoadingList[_DynamicMatchSummaryDBURL]._Done = true;
        }));
    }

    void FillRunRateMatchSummaryList()
    {
        if (FileManager.Instance == null)
        {
            Debug.LogError("ERROR: FileManager.Instance not found");
        }
        mList_RunRateMatchSummary = new List<RunRateMatchSummary>();

        string dataString = string.Empty;

        StartCoroutine(FileManager.Instance.GetFileData(dataString, _RunRateMatchSummaryDBURL + ".json", _Encrypted, (string str) =>
        {
            RunRateMatchSummary[] data = JsonHelper.FromJson<RunRateMatchSummary>(str);
            for (int i = 0; i < data.Length; i++)
            {
                mList_RunRateMatchSummary.Add(data[i]);
            }

            mLoadingList[_RunRateMatchSummaryDBURL]._Done = true;
        }));
    }

    /// <summary>
    /// Downloads the text with WWW and passes it to the callback only when the text is non-empty.
    /// An empty or failed response calls nothing, so callers cannot tell a failure from a load
    /// still pending unless they track the coroutine themselves.
    /// </summary>
    public IEnumerator LoadFromURL(string url, System.Action<string> callback)
    {
        WWW wwwReq = new WWW(url);
        yield return wwwReq;
        string jsonData = wwwReq.text;
        Debug.Log("file://" + url);
        if (false == string.IsNullOrEmpty(jsonData))
        {
            callback(jsonData);
        }
    }

    public string GenerateQuickMatchRewardKey(int aOver, DifficultyType aDifficultyType)
    {
        // Joins the over count and the enum's ToString with an underscore: 5 overs and a
        // difficulty member named X give "5_X".
        return string.Empty + aOver + "_" + aDifficultyType;
    }

    /// <summary>
    /// LEGEND returns the legendary list. Every other mode, including OFFLINE and QuickPlay,
    /// returns an event list chosen by aFromUserDeck. The live list is returned, so changes made by
    /// callers alter the held data.
    /// </summary>
    public List<Cricketer> GetCircketerData(GameMode mode, bool aFromUserDeck = true)
    {
        if(mode == GameMode.LEGEND)
            return mList_LegendaryCricketerData;
        else
        {
            if (aFromUserDeck)
            {
                return mList_EventModePlayerCricketerData;
            }
            else
            {
                return mList_EventModeOpponentCricketerData;
            }
        }
    }

    public LegendaryModeMatchData GetLegendaryMatchInfo(int setIndex, int setItemIndex)
    {
        // pMatchIds holds comma-separated ids such as "M3,M7". With setItemIndex 1 this picks
        // "M7", trims the leading M and parses 7, and the next line reads list index 6 because the
        // ids start at 1.
        string[] sets = Instance.GetLegendarySetOfMatchesInfo(setIndex).pMatchIds.Split(new char[] {','});
        //sets[setItemIndex].TrimStart(new char[] {'M'}) to cut of the M and only pick up the actual number
        int index = int.Parse(sets[setItemIndex].TrimStart(new char[] {'M'}));
        return GetLegendaryMatchInfo(index - 1); 
    }

    public LegendaryModeMatchData GetLegendaryMatchInfo(int aIndex)
    {
        return mList_LegendaryMatchData[aIndex];
    }

    public int GetLegendaryMatchCount()
    {
        return mList_LegendaryMatchData.Count;
    }

    /// <summary>
    /// Returns null when aIndex is past the end of the chosen list, or when the mode has no case.
    /// Only the upper bound is checked, so aIndex must not be negative.
    /// </summary>
    public Cricketer GetCricketerInfo(int aIndex, GameMode aMode, bool aFromUserDeck = true)
    {
        switch(aMode)
        {
            case GameMode.LEGEND:
            {
                if (aIndex < mList_LegendaryCricketerData.Count)
                {
                    return mList_LegendaryCricketerData[aIndex];
                }
            }
            break;
            case GameMode.EVENT:
            {
                if (aFromUserDeck)
                {
                    if (aIndex < mList_EventModePlayerCricketerData.Count)
                    {
                        return mList_EventModePlayerCricketerData[aIndex];
                    }
                }
                else
                {
                    if (aIndex < mList_EventModeOpponentCricketerData.Count)
                    {
                        return mList_EventModeOpponentCricketerData[aIndex];
                    }
                }
            }
            break;
            case GameMode.OFFLINE:
            {
                if (aIndex < mList_OfflineCricketerData.Count)
                {
                    return mList_OfflineCricketerData[aIndex];
                }
            }
            break;
            // QuickPlay reads the same offline cricketer list as OFFLINE.
            case GameMode.QuickPlay:
                {
                    if (aIndex < mList_OfflineCricketerData.Count)
                    {
                        return mList_OfflineCricketerData[aIndex];
                    }
                }
                break;
        }

        return null;
    }

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException for an id missing from the chosen table.
    /// QuickPlay reads the event opponent table. Modes without a branch return null.
    /// </summary>
    public TeamDataContainer GetTeamInfo(int aTeamId, GameMode aMode)
    {
        if(aMode == GameMode.LEGEND)
        {
            return mDict_LegendaryTeamData[aTeamId];
        }
        else if(aMode == GameMode.EVENT)
        {
            return mDist_EventModeOppoTeamData[aTeamId];
        }
        else if (aMode == GameMode.OFFLINE)
        {
            return mDist_OffilenTeamData[aTeamId];
        }
        else if (aMode == GameMode.QuickPlay)
        {
            return mDist_EventModeOppoTeamData[aTeamId];
        }

        return null;
    }
    /// <summary>
    /// Returns the live dictionary shared with EVENT mode, not a copy.
    /// </summary>
    public Dictionary<int, TeamDataContainer> GetQuickPlayTeamInfo()
    {
         return mDist_EventModeOppoTeamData;
    }

    /// <summary>
    /// Returns null for LEGEND and EVENT. OFFLINE returns the offline team ids and QuickPlay the
    /// quick play team ids (the table GetTeamInfo reads), in dictionary key order.
    /// </summary>
    public int[] GetTeamIds(GameMode aMode)
    {
        int[] indexes = null;
        if (aMode == GameMode.LEGEND)
        {

        }
        else if (aMode == GameMode.EVENT)
        {

        }
        else if (aMode == GameMode.OFFLINE)
        {
            indexes = new int[mDist_OffilenTeamData.Count];
            mDist_OffilenTeamData.Keys.CopyTo(indexes, 0);
        }
        else if (aMode == GameMode.QuickPlay)
        {
            indexes = new int[mDist_EventModeOppoTeamData.Count];
            mDist_EventModeOppoTeamData.Keys.CopyTo(indexes, 0);
        }
        return indexes;
    }

    /// <summary>
    /// The legendary getters below index their lists directly and throw ArgumentOutOfRangeException
    /// past the end. Use the matching Count methods to bound the index.
    /// </summary>
    public LegendaryModeEventData GetLegendaryEventInfo(int aIndex)
    {
        return mList_LegendaryEventData[aIndex];
    }
    public LegendaryModeSetOfMatchData GetLegendarySetOfMatchesInfo(int aIndex)
    {
        return mList_LegendarySetOfMatchesData[aIndex];
    }

    public int GetLegendarySetOfMatchesCount()
    {
        return mList_LegendarySetOfMatchesData.Count;
    }

    public LegendaryModeWinReputationData GetLegendaryModeWinReputationInfo(int aIndex)
    {
        return mList_LegendaryModeWinReputationData[aIndex];
    }

    public int GetLegendaryModeWinReputationInfoCount()
    {
        return mList_LegendaryModeWinReputationData.Count;
    }

    public LegendaryModeLoseReputationData GetLegendaryModeLoseReputationInfo(int aIndex)
    {
        return mList_LegendaryModeLoseReputationData[aIndex];
    }

    public int GetLegendaryModeLoseReputationInfoCount()
    {
        return mList_LegendaryModeLoseReputationData.Count;
    }

    public string[] GetBowlingData(string aKey)
    {
        // Throws KeyNotFoundException for a bucket id that was not in the file, for example a
        // cricketer's _BowlingBucket name with no matching row.
        return mDict_BowlingBucketData[aKey];
    }

    public LevelUpData GetLevelUpInfo(int aIndex)
    {
        return mList_LevelUpData[aIndex];
    }

    public int GetLevelUpInfoCount()
    {
        return mList_LevelUpData.Count;
    }

	public TipData GetTipInfo(int aIndex)
	{
		return mList_TipData[aIndex];
	}

	public int GetTipInfoCount()
	{
		return mList_TipData.Length;
	}

    /// <summary>
    /// Throws KeyNotFoundException for an unknown category. GetStoreProductCategoryList gives the
    /// keys that are present.
    /// </summary>
    public List<StoreProductData> GetStoreProductList(string aKey)
    {
        return mDict_StoreProductListByCategory[aKey];
    }

    public int GetStoreProductListCount()
    {
        return mDict_StoreProductListByCategory.Count;
    }
    /// <summary>
    /// Copies the keys into a new array, so the caller can change it without affecting the store
    /// data.
    /// </summary>
    public string[] GetStoreProductCategoryList()
    {
        string[] keys = new string[mDict_StoreProductListByCategory.Keys.Count];
        mDict_StoreProductListByCategory.Keys.CopyTo(keys, 0);
        return keys;
    }

    public StoreProductData GetIapProductInfo(int aIndex)
    {
        return mList_IapProduct[aIndex];
    }

    public int GetIapProductInfoCount()
    {
        return mList_IapProduct.Count;
    }

    /// <summary>
    /// Returns false with a null product for an unknown id, where the indexer-based getters would
    /// throw.
    /// </summary>
    public bool TryGetStoreProductInfo(int aProductId, out StoreProductData aStoreProduct)
    {
        aStoreProduct = null;
        return mDict_StoreProduct.TryGetValue(aProductId, out aStoreProduct);
    }

    public bool TryGetStoreProductInfo(string aBackendId, out StoreProductData aStoreProduct)
    {
        aStoreProduct = null;
        return mDict_StoreProductWithKeyBackendId.TryGetValue(aBackendId, out aStoreProduct);
    }

    /// <summary>
    /// Returns the live list in file order, not a copy.
    /// </summary>
    public List<StoreProductData> GetAllStoreProductArray()
    {
        return mList_AllStoreProduct;
    }

    /// <summary>
    /// Linear search for the first stamina row with this rarity. It returns 0 when no row matches,
    /// which looks the same as a row whose cost is 0.
    /// </summary>
    public int GetCostToIncrementStamina(Cricketer.Rarity aRarity)
    {
        for(int i = 0; i < mList_EvnetModeCricketerStaminaInfo.Count; i++)
        {
            if(mList_EvnetModeCricketerStaminaInfo[i]._Rarity == aRarity)
            {
                return mList_EvnetModeCricketerStaminaInfo[i]._StaminaIncrementalCost;
            }
        }

        return 0;
    }

    /// <summary>
    /// Same search as the cost lookup. An unmatched rarity gives 0 seconds.
    /// </summary>
    public int GetTimeInSecondsToIncrementStamina(Cricketer.Rarity aRarity)
    {
        for (int i = 0; i < mList_EvnetModeCricketerStaminaInfo.Count; i++)
        {
            if (mList_EvnetModeCricketerStaminaInfo[i]._Rarity == aRarity)
            {
                return mList_EvnetModeCricketerStaminaInfo[i]._StaminaIncrementalTime;
            }
        }

        return 0;
    }

    public AIScoreCalculationData GetAIScoreCalData(int aWinStreakCnt)
    {
        // The win streak is clamped to the table's index range. With 5 rows, a streak of 9 reads
        // row 4 and a streak of -2 reads row 0, so long streaks reuse the last row.
        aWinStreakCnt = Mathf.Clamp(aWinStreakCnt, 0, mList_AIScoreCalculationData.Count - 1);
        return mList_AIScoreCalculationData[aWinStreakCnt];
    }

    public BatZonePowerData GetBatZonePowerData(string aKey)
    {
        // Throws KeyNotFoundException when no row had this _BatsmanType.
        return mDict_BatZonePoweData[aKey];
    }

    public List<DynamicMatchSummary> GetDynamicMatchSummaryList(string aKey)
    {
        // Returns the live per-stadium list and throws KeyNotFoundException for a stadium string
        // with no summaries.
        return mDict_DynamicmatchSummeryData[aKey];
    }

    /// <summary>
    /// Needs an exact RunRate match. Any other value, for example 13 when no row has 13, falls back
    /// to the first row's adjective, so the list must not be empty.
    /// </summary>
    public string GetRunRateMAtchSummary(int aRunRate)
    {
        for (int i = 0; i < mList_RunRateMatchSummary.Count; i++ )
        {
            if (mList_RunRateMatchSummary[i].RunRate == aRunRate)
            {
                return mList_RunRateMatchSummary[i].Adjective;
            }
        }
        return mList_RunRateMatchSummary[0].Adjective;
    }

   /// <summary>
   /// Returns after one frame, before the file read finishes, so the result arrives only through
   /// the callback. "\r\n" is replaced before '\n'; in the other order every line ending would
   /// leave a stray "\r". Example: "a\r\nb\nc" becomes "a|b|c". A lone '\r' is left unchanged.
   /// </summary>
   public IEnumerator GetBadwordsData(System.Action<string> callback = null)
    {
        StartCoroutine(FileManager.Instance.GetFileData(string.Empty, _BadwordsDBURL + ".txt",false, (string str) =>
        {
			
			str = str.Replace("\r\n", "|");
			str = str.Replace('\n', '|');
			
			if (callback != null)
			{
				callback(str);
			}


       }));
        yield return null;
    }

	/// <summary>
	/// Public, but it still needs the mLoadingList entry that FetchBallphysicsRelatedData creates
	/// for _AdDataDBURL. The list is replaced only inside the callback.
	/// </summary>
	public void FillAdvertsData()
	{
		string dataString = string.Empty;
        StartCoroutine(FileManager.Instance.GetFileData(dataString, _AdDataDBURL + ".json", _Encrypted, (string str) =>
        {
            mList_AdvertsData = new List<AdvertsData>();
            AdvertsData[] data = JsonHelper.FromJson<AdvertsData>(str);

            for (int i = 0; i < data.Length; i++)
            {
                mList_AdvertsData.Add(data[i]);
            }

            mLoadingList[_AdDataDBURL]._Done = true;
        }));
	}

    /// <summary>
    /// Linear search by _AdID. An unknown id falls back to the first advert's image, so at least
    /// one advert must be loaded.
    /// </summary>
    public string GetImageNameForAdID(string aID)
    {
        for (int i = 0; i < mList_AdvertsData.Count; i++ )
        {
            if (mList_AdvertsData[i]._AdID == aID)
            {
                return mList_AdvertsData[i]._ImageName;
            }
        }

        return mList_AdvertsData[0]._ImageName;
    }

    public OfflineModeFixtureData GetOfflineModeFixtureDataAtIndex(int aIndex)
    {
        // Index -1 counts as no fixture, as does a null array or an index at or past the end. Each
        // of these returns a new default fixture. Other negative values are not screened.
        if ((mList_OfflineModeFixtureData != null) && (aIndex < mList_OfflineModeFixtureData.Length) && (aIndex != -1))
        {
            return mList_OfflineModeFixtureData[aIndex];
        }
        return new OfflineModeFixtureData();
    }

    /// <summary>
    /// Registers the tables needed at launch; FetchInitiaLaunchDataSuccess checks exactly this set.
    /// Each table loads on its own, so the order here does not decide which one finishes first.
    /// </summary>
    public void FetchInitiaLaunchData()
    {
        AddDownloadedData(_GlobalDBURL, FillGlobalData);
        AddDownloadedData(_LevelUpDBURL, FillLevelUpData);
        AddDownloadedData(_StoreDBURL, FillStoreProductList);
        AddDownloadedData(_LegendaryMatchDBURL, FillLegendaryMatchesList);
        AddDownloadedData(_LegendaryTeamDBURL, FillLegendaryTeamData);
        AddDownloadedData(_LegendarySetOfMatchesDBURL, FillLegendaryMatchesSetsList);
        AddDownloadedData(_EventModePlayerCricketerDBURL, FillPlayerCricketerListEventMode);
        AddDownloadedData(_EventModeCricketerStaminaDBURL, FillEventModeCricketerStaminData);
        AddDownloadedData(_EventModdeGlobalDataURL, FillEventModeGlobalData);
        AddDownloadedData(_EventModdeOppTeamDBURL, FillEventModeOpponentTeamData);
        AddDownloadedData(_NotificationDBURL, FillNotificationData);
        AddDownloadedData(_OfflineCricketerDBURL, FillOfflineCricketerData);
        AddDownloadedData(_OfflineTeamDBURL, FillOfflineTeamData);
        AddDownloadedData(_OfflineFixtureBDURL, FillOfflineFixtureData);
        AddDownloadedData(_SeasonModeDBURL, FillSeasonModeData);
        AddDownloadedData(_TipDBURL, FillTipList);
    }

    /// <summary>
    /// The opponent team table is also part of the launch group. If the launch group already
    /// registered it, that entry is reused and no second read happens.
    /// </summary>
    public void FetchEventRelatedData()
    {
        AddDownloadedData(_AIScoreLogicDBURL, FillEventModeAIScoreCalculationData);
        AddDownloadedData(_DynamicMatchSummaryDBURL, FillDynamicMatchSummaryList);
        AddDownloadedData(_EventModeOpponentCricketerDBURL, FillOpponentCricketerListEventMode);
        AddDownloadedData(_EventModdeOppTeamDBURL, FillEventModeOpponentTeamData);
        AddDownloadedData(_RunRateMatchSummaryDBURL, FillRunRateMatchSummaryList);
    }

    /// <summary>
    /// Legendary-only tables; FetchLegendaryRelatedDataSuccess checks the same four URLs.
    /// </summary>
    public void FetchLegendaryRelatedData()
    {
        AddDownloadedData(_LegendaryEventDBURL, FillLegendaryEventList);
        AddDownloadedData(_LegendaryWinReputationDBURL, FillLegendaryWinReputationList);
        AddDownloadedData(_LegendaryLoseReputationDBURL, FillLegendaryLoseReputationList);
        AddDownloadedData(_LegendaryCrickterDBURL, FillCricketerListLegendaryMode);
    }

    /// <summary>
    /// Bowling buckets, adverts and bat zone power, checked together by
    /// FetchBallphysicsDataSuccess.
    /// </summary>
    public void FetchBallphysicsRelatedData()
    {
        AddDownloadedData(_BowlingBucketDBURL, FillBowlingBucketDict);
        AddDownloadedData(_AdDataDBURL, FillAdvertsData);
        AddDownloadedData(_BatZonePowerDBURL, FillEventModeBatZonePowerData);
    }

    /// <summary>
    /// Guarded only by the DB being null, not by mLoadingList. A second call before the first load
    /// finishes starts another load.
    /// </summary>
    public void FetchCharacterVariationRelatedData()
    {
        if (pCharacterVariationDB == null)
        {
            StartCoroutine(LoadCharacterDB());
        }
    }

    /// <summary>
    /// Creates and stores a default SeasonModeData when the file has not been read yet.
    /// FillSeasonModeData's callback later replaces it, so callers should fetch it again after
    /// loading rather than keep the default.
    /// </summary>
    public SeasonModeData GetSeasonModeData() {
        if (mSeasonModeData == null) {
            mSeasonModeData = new SeasonModeData();
        }
        return mSeasonModeData;
    }
    SeasonModeData mSeasonModeData;

    /// <summary>
    /// Each block fails when a URL was never registered or its callback has not set _Done. Only
    /// when all sixteen launch tables pass does this return true. A callback that throws before
    /// setting _Done keeps this false for good.
    /// </summary>
    public bool FetchInitiaLaunchDataSuccess()
    {
        if (mLoadingList.ContainsKey(_GlobalDBURL))
        {
            if (!mLoadingList[_GlobalDBURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        if (mLoadingList.ContainsKey(_LevelUpDBURL))
        {
            if (!mLoadingList[_LevelUpDBURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        if (mLoadingList.ContainsKey(_StoreDBURL))
        {
            if (!mLoadingList[_StoreDBURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        if (mLoadingList.ContainsKey(_LegendaryMatchDBURL))
        {
            if (!mLoadingList[_LegendaryMatchDBURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        if (mLoadingList.ContainsKey(_LegendaryTeamDBURL))
        {
            if (!mLoadingList[_LegendaryTeamDBURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        if (mLoadingList.ContainsKey(_LegendarySetOfMatchesDBURL))
        {
            if (!mLoadingList[_LegendarySetOfMatchesDBURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        if (mLoadingList.ContainsKey(_EventModePlayerCricketerDBURL))
        {
            if (!mLoadingList[_EventModePlayerCricketerDBURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        if (mLoadingList.ContainsKey(_EventModeCricketerStaminaDBURL))
        {
            if (!mLoadingList[_EventModeCricketerStaminaDBURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        if (mLoadingList.ContainsKey(_EventModdeGlobalDataURL))
        {
            if (!mLoadingList[_EventModdeGlobalDataURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        if (mLoadingList.ContainsKey(_NotificationDBURL))
        {
            if (!mLoadingList[_NotificationDBURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        if (mLoadingList.ContainsKey(_OfflineCricketerDBURL))
        {
            if (!mLoadingList[_OfflineCricketerDBURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        if (mLoadingList.ContainsKey(_OfflineTeamDBURL))
        {
            if (!mLoadingList[_OfflineTeamDBURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        if (mLoadingList.ContainsKey(_OfflineFixtureBDURL))
        {
            if (!mLoadingList[_OfflineFixtureBDURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }
        if (mLoadingList.ContainsKey(_EventModdeOppTeamDBURL))
        {
            if (!mLoadingList[_EventModdeOppTeamDBURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }
        if(mLoadingList.ContainsKey(_TipDBURL))
		{
			if(!mLoadingList[_TipDBURL]._Done)
			{
				return false;
			}
		}
		else
		{
			return false;
		}
        if (mLoadingList.ContainsKey(_SeasonModeDBURL))
        {
            if (!mLoadingList[_SeasonModeDBURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Same rule for the five event tables, including the opponent team table that the launch group
    /// may already have marked done.
    /// </summary>
    public bool FetchEventRelatedDataSuccess()
    {
        if (mLoadingList.ContainsKey(_AIScoreLogicDBURL))
        {
            if (!mLoadingList[_AIScoreLogicDBURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        if (mLoadingList.ContainsKey(_DynamicMatchSummaryDBURL))
        {
            if (!mLoadingList[_DynamicMatchSummaryDBURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        if (mLoadingList.ContainsKey(_EventModeOpponentCricketerDBURL))
        {
            if (!mLoadingList[_EventModeOpponentCricketerDBURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        if (mLoadingList.ContainsKey(_EventModdeOppTeamDBURL))
        {
            if (!mLoadingList[_EventModdeOppTeamDBURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        if (mLoadingList.ContainsKey(_RunRateMatchSummaryDBURL))
        {
            if (!mLoadingList[_RunRateMatchSummaryDBURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Same rule for the four tables of FetchLegendaryRelatedData.
    /// </summary>
    public bool FetchLegendaryRelatedDataSuccess()
    {
        if (mLoadingList.ContainsKey(_LegendaryEventDBURL))
        {
            if (!mLoadingList[_LegendaryEventDBURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        if (mLoadingList.ContainsKey(_LegendaryWinReputationDBURL))
        {
            if (!mLoadingList[_LegendaryWinReputationDBURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        if (mLoadingList.ContainsKey(_LegendaryLoseReputationDBURL))
        {
            if (!mLoadingList[_LegendaryLoseReputationDBURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        if (mLoadingList.ContainsKey(_LegendaryCrickterDBURL))
        {
            if (!mLoadingList[_LegendaryCrickterDBURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Same rule for the three tables of FetchBallphysicsRelatedData.
    /// </summary>
    public bool FetchBallphysicsDataSuccess()
    {
        if (mLoadingList.ContainsKey(_BowlingBucketDBURL))
        {
            if (!mLoadingList[_BowlingBucketDBURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        if (mLoadingList.ContainsKey(_AdDataDBURL))
        {
            if (!mLoadingList[_AdDataDBURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        if (mLoadingList.ContainsKey(_BatZonePowerDBURL))
        {
            if (!mLoadingList[_BatZonePowerDBURL]._Done)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Readiness here depends only on the DB being set, since the character DB has no mLoadingList
    /// entry.
    /// </summary>
    public bool FetchCharacterVariationDataSuccess()
    {

        if (pCharacterVariationDB == null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// These strings are the over counts that GetQuickPlayTarget handles (2, 5 and 10) once parsed
    /// to int.
    /// </summary>
    public  List<string> QuickPlayOvers () {
        List<string> options = new List<string>();
        options.Add("2");
        options.Add("5");
        options.Add("10");
        return options;
    }
    public  List<Difficulty> QuickPlayDifficulty () {
        List<Difficulty> options = new List<Difficulty>();
        options.Add(Difficulty.EASY);
        options.Add(Difficulty.MEDIUM);
        options.Add(Difficulty.HARD);
        return options;
    }

    /// <summary>
    /// Separate from DifficultyType, the enum used for quick match reward keys.
    /// </summary>
    public enum Difficulty
    {
        EASY,
        MEDIUM,
        HARD
    }

    /// <summary>
    /// Offered as the stadium choice; SetQuickPlayMatchData stores the chosen string as
    /// _StadiumSceneName.
    /// </summary>
    public  List<string> QuickPlayStadium () {
        List<string> options = new List<string>();
        options.Add("Day");
        options.Add("Night");
        return options;
    }

    /// <summary>
    /// One shared instance. SetQuickPlayMatchData overwrites it and GetQuickPlayModeMatchData
    /// returns it, so every reference a caller holds sees later changes.
    /// </summary>
    QuickPlayModeMatchData myMatchData = new QuickPlayModeMatchData();
    /// <summary>
    /// Overs are stored as balls at six per over: 5 overs give _BallsToPlay 30.
    /// </summary>
    public void SetQuickPlayMatchData(int _playerTeamId, int _opponentTeamId, int _overs, string _stadium, int _targetScore, bool _isNightMode) {
        myMatchData._PlayerTeamId = _playerTeamId;
        myMatchData._OpponentTeamId = _opponentTeamId;
        myMatchData._BallsToPlay = _overs*6;
        myMatchData._StadiumSceneName = _stadium;
        myMatchData._TargetScore = _targetScore;
        myMatchData._PlayerTeamId = _playerTeamId;
        myMatchData._IsNightMode = _isNightMode;
    }

    public QuickPlayModeMatchData GetQuickPlayModeMatchData() {
        return myMatchData;
    }

    /// <summary>
    /// Looks up the stored player team id in the QuickPlay table, the event opponent teams. It
    /// throws KeyNotFoundException if SetQuickPlayMatchData has not stored an id present there.
    /// </summary>
    public TeamDataContainer GetSeasonMyTeamDataContainer() {
        return Instance.GetTeamInfo(myMatchData._PlayerTeamId, GameMode.QuickPlay);
    }

    /// <summary>
    /// Same lookup for the stored opponent team id.
    /// </summary>
    public TeamDataContainer GetSeasonOppTeamDataContainer() {
        return Instance.GetTeamInfo(myMatchData._OpponentTeamId, GameMode.QuickPlay);
    }

    /// <summary>
    /// Random.Range with ints excludes its upper bound, so EASY over 2 overs gives 5 to 11 and HARD
    /// over 10 overs gives 50 to 69. An over count other than 2, 5 or 10 returns 0.
    /// </summary>
    public int GetQuickPlayTarget(Difficulty difficulty, int overs) {
        int returnVal = 0;
        float MAX_STAMINA = 3f;
        float MAX_HP = 2.5f ;
        switch (difficulty) {
            case Difficulty.EASY:
                switch (overs) {
                    case 2:
                        returnVal = Random.Range(5, 12);
                        break;
                    case 5:
                        returnVal = Random.Range(15, 25);
                        break;
                    case 10:
                        returnVal = Random.Range(30, 40);
                        break;
                }
                break;

            case Difficulty.MEDIUM:
                switch (overs) {
                    case 2:
                        returnVal = Random.Range(15, 25);
                        break;
                    case 5:
                        returnVal = Random.Range(25, 30);
                        break;
                    case 10:
                        returnVal = Random.Range(40, 50);
                        break;
                }
                break;

            case Difficulty.HARD:
                switch (overs) {
                    case 2:
                        returnVal = Random.Range(25, 30);
                        break;
                    case 5:
                        returnVal = Random.Range(30, 40);
                        break;
                    case 10:
                        returnVal = Random.Range(50, 70);
                        break;
                }
                break;
        }
				return returnVal;
	}



    /// <summary>
    /// Created together by GetSeasonCricketerData on first use; SetSeasonCricketerData expects both
    /// to exist.
    /// </summary>
    List<Cricketer> myList;
    List<Cricketer> myList2;

    /// <summary>
    /// Adds eleven identical common leg-spin bowlers with ids 1 to 11 to myList, and one batsman
    /// with id 624 to myList2. Every one has base values of 100 and bowling bucket "LegSpin_Easy".
    /// </summary>
    void SetSeasonCricketerData() {

		for (int i = 0; i < 11; ++i) {
			Cricketer cr = new Cricketer ();
			cr._CricketerId = i + 1;
            cr._PlayingMode = Cricketer.Mode.BOWLER;
			cr._Rarity  	= Cricketer.Rarity.COMMON;
			cr._Complexion  = CharacterVariation.Complexion.ASIAN;
			cr._BeardStyle 	= CharacterVariation.BeardStyle.STYLE_0;
			cr._HairStyle  	= CharacterVariation.HairStyle.STYLE_2;
			cr._BowlingType  = Cricketer.BOWLING_TYPE.LEG_SPIN;
            cr._BaseBattingStrength  = 100;
            cr._BaseBattingPower  = 100;
            cr._BaseBowlingPower  = 100;
            cr._BowlingBucket = "LegSpin_Easy";
			myList.Add (cr);


		}

        Cricketer cric = new Cricketer();
        cric._CricketerId = 624;
        cric._PlayingMode = Cricketer.Mode.BATSMAN;
        cric._Rarity = Cricketer.Rarity.COMMON;
        cric._Complexion = CharacterVariation.Complexion.ASIAN;
        cric._BeardStyle = CharacterVariation.BeardStyle.STYLE_0;
        cric._HairStyle = CharacterVariation.HairStyle.STYLE_2;
        cric._BowlingType = Cricketer.BOWLING_TYPE.LEG_SPIN;
        cric._BaseBattingStrength = 100;
        cric._BaseBattingPower = 100;
        cric._BaseBowlingPower = 100;
        cric._BowlingBucket = "LegSpin_Easy";
        myList2.Add(cric);
    }

    /// <summary>
    /// Builds the lists on the first call. Indexes 0 to 10 return the bowler with id index + 1, so
    /// index 3 gives id 4. Any index above 10 returns the single batsman, id 624. A negative index
    /// throws.
    /// </summary>
    public Cricketer GetSeasonCricketerData(int index) {
        if (myList == null) {
			myList = new List<Cricketer> ();
            myList2 = new List<Cricketer>();
            SetSeasonCricketerData ();
        }
        Cricketer cr = null;
            if (index>10) {
                cr = myList2[0];
            }else
            { 
            cr = myList[index];
            }
        return cr;
    }

}
