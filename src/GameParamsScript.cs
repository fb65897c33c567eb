/*
 * Loads game data from JSON files through FileManager and serves it to other code. Awake starts
 * three coroutines: one fills sixteen fielding preset arrays from FieldingPresetData.json, four
 * each for open, defend, normal and powerplay, and two fill the right- and left-handed delivery
 * dictionaries keyed by BallData.ID. Because the data arrives through callbacks, the arrays can
 * still be null and the dictionaries empty if read before those callbacks run. Start keeps the
 * first instance across scene loads and destroys the GameObject of any later copy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameParamsScript : MonoBehaviour
{
    public TextAsset textAssetObj;

    int[] val_field_setting_open1;
    int[] val_field_setting_open2;
    int[] val_field_setting_open3;
    int[] val_field_setting_open4;

    int[] val_field_setting_defend1;
    int[] val_field_setting_defend2;
    int[] val_field_setting_defend3;
    int[] val_field_setting_defend4;

    int[] val_field_setting_normal1;
    int[] val_field_setting_normal2;
    int[] val_field_setting_normal3;
    int[] val_field_setting_normal4;

    int[] val_field_setting_powerplay1;
    int[] val_field_setting_powerplay2;
    int[] val_field_setting_powerplay3;
    int[] val_field_setting_powerplay4;

    /// <summary>
    /// The first GameParamsScript to reach Start; being static, it is seen by every later copy in
    /// any scene.
    /// </summary>
    static GameParamsScript instance;

    /// <summary>
    /// Keyed by BallData.ID: the first entry read for an ID is kept, and later duplicates are only
    /// logged.
    /// </summary>
    Dictionary<string, BallData> mDeliveryDictRightHanded = new Dictionary<string, BallData>();
    Dictionary<string, BallData> mDeliveryDictLeftHanded = new Dictionary<string, BallData>();
    Dictionary<string, int[]> mFieldingPresetDict = new Dictionary<string, int[]>();

    /// <summary>
    /// Both properties return the live dictionaries rather than copies, so callers see them fill in
    /// as the loads complete.
    /// </summary>
    public Dictionary<string, BallData> DeliveryDist { get { return mDeliveryDictRightHanded; } }
    public Dictionary<string, BallData> DeliveryLefty { get { return mDeliveryDictLeftHanded; } }

    public Dictionary<string, int[]> FieldingPresetDict { get { return mFieldingPresetDict; } }


    void ReadFieldingPresetFromJson()
    {
        mFieldingPresetDict.Clear();

        StartCoroutine(FileManager.Instance.GetFileData(string.Empty, "FieldingPresetData.json", StaticGameData.Instance._Encrypted , (str) =>
        {
            // The file must hold at least 16 entries, ordered open, defend, normal, powerplay with
            // four of each. Fewer entries throw IndexOutOfRangeException inside the callback, and
            // entries past index 15 are ignored.
            FieldingPresetData[] FieldingInfoArray = JsonHelper.FromJson<FieldingPresetData>(str);
        val_field_setting_open1 = FieldingInfoArray[0].pPresetValues;
        val_field_setting_open2 = FieldingInfoArray[1].pPresetValues;
        val_field_setting_open3 = FieldingInfoArray[2].pPresetValues;
        val_field_setting_open4 = FieldingInfoArray[3].pPresetValues;

        val_field_setting_defend1 = FieldingInfoArray[4].pPresetValues;
        val_field_setting_defend2 = FieldingInfoArray[5].pPresetValues;
        val_field_setting_defend3 = FieldingInfoArray[6].pPresetValues;
        val_field_setting_defend4 = FieldingInfoArray[7].pPresetValues;

        val_field_setting_normal1 = FieldingInfoArray[8].pPresetValues;
        val_field_setting_normal2 = FieldingInfoArray[9].pPresetValues;
        val_field_setting_normal3 = FieldingInfoArray[10].pPresetValues;
        val_field_setting_normal4 = FieldingInfoArray[11].pPresetValues;

        val_field_setting_powerplay1 = FieldingInfoArray[12].pPresetValues;
        val_field_setting_powerplay2 = FieldingInfoArray[13].pPresetValues;
        val_field_setting_powerplay3 = FieldingInfoArray[14].pPresetValues;
        val_field_setting_powerplay4 = FieldingInfoArray[15].pPresetValues;


        }));
    }

    void ReadBowlingDeliveryFromJson ()
	{
		mDeliveryDictRightHanded.Clear ();
           StartCoroutine(FileManager.Instance.GetFileData(string.Empty, "BallDataRighty.json", StaticGameData.Instance._Encrypted, (str) =>

           {
               // If the file lists the same ID twice, the first object is stored and the second
               // only produces a red rich-text log line.
               BallData[] ballInfoArray = JsonHelper.FromJson<BallData>(str);

               for (int i = 0; i < ballInfoArray.Length; i++)
               {
                   if (!mDeliveryDictRightHanded.ContainsKey(ballInfoArray[i].ID))
                   {
                       mDeliveryDictRightHanded.Add(ballInfoArray[i].ID, ballInfoArray[i]);
                   }
                   else
                   {
                       Debug.Log("<color=red><b> Duplicate Ball entry  = " + ballInfoArray[i].ID + "</b></color>");
                   }
               }
           }));

		// The left-handed read starts right after the right-handed one without waiting for it.
		// Each callback touches only its own dictionary, so the order in which they finish does
		// not matter.
		mDeliveryDictLeftHanded.Clear ();
           
            StartCoroutine(FileManager.Instance.GetFileData(string.Empty, "BallDataLefty.json",StaticGameData.Instance._Encrypted, (str) =>

            {
                BallData[] ballInfoArray1 = JsonHelper.FromJson<BallData>(str);
                for (int i = 0; i < ballInfoArray1.Length; i++)
                {
                    if (!mDeliveryDictLeftHanded.ContainsKey(ballInfoArray1[i].ID))
                    {
                        mDeliveryDictLeftHanded.Add(ballInfoArray1[i].ID, ballInfoArray1[i]);
                    }
                    else
                    {
                        Debug.Log("<color=red><b> Duplicate Ball entry  = " + ballInfoArray1[i].ID + "</b></color>");
                    }
                }
            }));
     
    }
  

    /// <summary>
    /// Must be run with StartCoroutine. It fetches url with the legacy WWW class after the request
    /// completes, and passes the text to callBack only when it is non-empty, so an empty response
    /// never reaches callBack.
    /// </summary>
    public IEnumerator LoadFromURL(string url, System.Action<string> callBack)
    {
        WWW wwwReq = new WWW(url);
        yield return wwwReq;

        string jsonData = wwwReq.text;

        if (!string.IsNullOrEmpty(jsonData))
        {
            callBack(jsonData);
        }
    }
    /// <summary>
    /// File reads begin in Awake, so the data is requested before any Start runs.
    /// </summary>
    void Awake()
    {
        ReadFieldingPresetFromJson();
        ReadBowlingDeliveryFromJson();
    }

	void Start () 
	{
		// A later copy finds instance set and destroys its whole GameObject before returning.
		// Unity's bool conversion treats a destroyed instance as unset, so a new copy can take
		// over.
		if (instance)
		{
			Destroy(this.gameObject);
			return;
		}
		instance = this;
		// Passing the component keeps its GameObject alive through scene loads.
		DontDestroyOnLoad (instance);

     

    }

    /// <summary>
    /// Each getter returns one element of its preset with no checks. It throws
    /// NullReferenceException before the fielding file has loaded, and IndexOutOfRangeException for
    /// an index outside the preset.
    /// </summary>
    public int getFIELDSETTING_OPEN1(int _index)
    {
        return val_field_setting_open1[_index];
    }
    public int getFIELDSETTING_OPEN2(int _index)
    {
        return val_field_setting_open2[_index];
    }
    public int getFIELDSETTING_OPEN3(int _index)
    {
        return val_field_setting_open3[_index];
    }
    public int getFIELDSETTING_OPEN4(int _index)
    {
        return val_field_setting_open4[_index];
    }
    public int getFIELDSETTING_DEFEND1(int _index)
    {
        return val_field_setting_defend1[_index];
    }
    public int getFIELDSETTING_DEFEND2(int _index)
    {
        return val_field_setting_defend2[_index];
    }
    public int getFIELDSETTING_DEFEND3(int _index)
    {
        return val_field_setting_defend3[_index];
    }
    public int getFIELDSETTING_DEFEND4(int _index)
    {
        return val_field_setting_defend4[_index];
    }
    public int getFIELDSETTING_NORMAL1(int _index)
    {
        return val_field_setting_normal1[_index];
    }
    public int getFIELDSETTING_NORMAL2(int _index)
    {
        return val_field_setting_normal2[_index];
    }
    public int getFIELDSETTING_NORMAL3(int _index)
    {
        return val_field_setting_normal3[_index];
    }
    public int getFIELDSETTING_NORMAL4(int _index)
    {
        return val_field_setting_normal4[_index];
    }

    /// <summary>
    /// The PP getters read the four powerplay presets, which are file entries 12 to 15.
    /// </summary>
    public int getFIELDSETTING_PP1(int _index)
    {
        return val_field_setting_powerplay1[_index];
    }
    public int getFIELDSETTING_PP2(int _index)
    {
        return val_field_setting_powerplay2[_index];
    }
    public int getFIELDSETTING_PP3(int _index)
    {
        return val_field_setting_powerplay3[_index];
    }
    public int getFIELDSETTING_PP4(int _index)
    {
        return val_field_setting_powerplay4[_index];
    }

    // Update is called once per frame
    void Update()
    {

    }
}
