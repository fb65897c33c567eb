/*
 * Bakes team costume textures and caches them as JPG files under the persistent data folder, so a
 * costume is rendered only when no cached file exists. Start fixes the render size from the
 * costume quality level and passes it to the TextureBaker. On a cache miss, the coroutines
 * instantiate the costume prefab under the baker's render root, wait for the bake, save the JPG
 * and destroy the instance. The plain Load methods only read the cache, so they return filled
 * textures only after a matching coroutine has run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Collections.Generic;

public class CostumeLoader : MonoBehaviour
{
    const string teamCostumeFolder = "TeamCostume";
    const string teamCostumePrefix = "ss_costume";
    private Texture2D outputTexture = null;

    [SerializeField] private TextureBaker SSCostumeBaker;
    [SerializeField] private CharacterVariationDB mCharacterVariationDB;

    [SerializeField] private RawImage PreviewTexture;
    [SerializeField]
    bool ForceOverwriteTexture = false;
    /// <summary>
    /// Set in Awake; with several loaders, the last one to wake wins.
    /// </summary>
    public static CostumeLoader Instance;

    [SerializeField]
    List<CharacterVariation.CharacterType> mCharacterTypesToBake;
    [SerializeField]
    CostumeLoader.eCostumeResolution _costumeTextureResolution;

    /// <summary>
    /// Render size used for every texture created here; it stays 512 until Start runs the
    /// resolution setter.
    /// </summary>
    int rt_Width = 512;
    int rt_Height = 512;

    /// <summary>
    /// Costume texture resolution
    /// </summary>
    private CostumeLoader.eCostumeResolution CostumeTextureResolution
    {
        // The getter ignores the stored field and always reports 2048x2048.
        get
        {
            return eCostumeResolution.R_2048x2048;
        }
        set
        {
            // The setter acts only on a change, and the size it picks comes from
            // QualitySettingHandler.CostumeLevel(), not from the value passed: level 0 gives 256,
            // 1 gives 512, 2 or 3 give 1024, and anything else gives 2048.
            if (_costumeTextureResolution != value)
            {
                _costumeTextureResolution = value;
                if (QualitySettingHandler.CostumeLevel() == 0)
                {
                    rt_Width = rt_Height = 256;
                }
                else if (QualitySettingHandler.CostumeLevel() == 1)
                {
                    rt_Width = rt_Height = 512;
                }
                else if (QualitySettingHandler.CostumeLevel() == 2||QualitySettingHandler.CostumeLevel() == 3)
                {
                    rt_Width = rt_Height = 1024;
                }
                else
                {
                    rt_Width = rt_Height = 2048;
                }
                
                if (SSCostumeBaker != null)
                {
                    SSCostumeBaker.SetTargetRTResolution(rt_Width, rt_Height);
                }
            }
        }
    }

    private bool mIsProcessing;
    public bool IsProcessing { get => mIsProcessing; set => mIsProcessing = value; }
    private void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        CostumeLoader.eCostumeResolution equalRes = _costumeTextureResolution;
        // Forces the field to differ from the serialized value so the setter's change check
        // passes; for example, a serialized R_512x512 is first swapped to R_256x256, and any other
        // value to R_512x512.
        _costumeTextureResolution = equalRes == eCostumeResolution.R_512x512 ? eCostumeResolution.R_256x256 : eCostumeResolution.R_512x512;
        CostumeTextureResolution = equalRes;

        IsProcessing = false;

        if (mCharacterVariationDB == null)
        {
            mCharacterVariationDB = StaticGameData.Instance.pCharacterVariationDB;
        }
        outputTexture = new Texture2D(rt_Width, rt_Height, TextureFormat.RGB24, false);
    }

    public System.Collections.IEnumerator LoadOrGenerateHeroTextureCorutine(string aJerseyId, CharacterVariation.CharacterType cType, CostumeConfigurator costumeConfigPrefab, string aFrontText = "", string aBackText = "", string aBackText2 = "")
    {
        string fileName = GetTextureName(aJerseyId, cType);
        fileName += "_Hero";

        Texture2D texture = new Texture2D(rt_Width, rt_Height, TextureFormat.RGB24, true);

        bool isLoaded = LoadTextureFromFile(fileName, texture);
        if (!isLoaded)
        {
            CostumeConfigurator costumePrefabInstance = GameObject.Instantiate(costumeConfigPrefab, SSCostumeBaker.RenderRoot.transform, false);

            costumePrefabInstance.CurrentCostume = cType;
            costumePrefabInstance.SetJerseyDisplyText(aFrontText, aBackText,aBackText2);

            // The prefab instance stays alive until this bake finishes and is destroyed only
            // afterwards.
            yield return StartCoroutine(SSCostumeBaker.BakeTextureCorutine(rt_Width, rt_Height, texture));
            GameObject.Destroy(costumePrefabInstance.gameObject);
            SaveTextureToFile(texture, fileName);
        }
        // The texture is destroyed on both paths, so the lasting result is the JPG file, which
        // LoadOrGenerateHeroTexture reads back under the same name.
        Destroy(texture);
        yield return null;
    }
    public Texture2D LoadOrGenerateHeroTexture(string aJerseyId, CharacterVariation.CharacterType cType, CostumeConfigurator costumeConfigPrefab, string aFrontText = "", string aBackText = "", string aBackText2 = "")
    {
        string fileName = GetTextureName(aJerseyId, cType);
        fileName += "_Hero";

        Texture2D texture = new Texture2D(rt_Width, rt_Height, TextureFormat.RGB24, true);
        // Only reads the cache; on a miss, the texture is returned at rt_Width by rt_Height
        // without loaded contents, and the caller owns it.
        LoadTextureFromFile(fileName, texture);

        return texture;
    }

    public System.Collections.IEnumerator LoadOrGenerateTextureCorutine(string aJerseyId, CharacterVariation.CharacterType cType, CostumeConfigurator costumeConfigPrefab, string aFrontText = "", string aBackText = "", string aBackText2 = "")
    {
        string fileName = GetTextureName(aJerseyId, cType);

        Texture2D texture = new Texture2D(rt_Width, rt_Height, TextureFormat.RGB24, true);

        bool isLoaded = LoadTextureFromFile(fileName, texture);
        if (!isLoaded)
        {
            CostumeConfigurator costumePrefabInstance = GameObject.Instantiate(costumeConfigPrefab, SSCostumeBaker.RenderRoot.transform, false);
                costumePrefabInstance.CurrentCostume = cType;
                costumePrefabInstance.SetJerseyDisplyText(aFrontText, aBackText,aBackText2);

                yield return StartCoroutine(SSCostumeBaker.BakeTextureCorutine(rt_Width, rt_Height, texture));
            SaveTextureToFile(texture, fileName);
            GameObject.Destroy(costumePrefabInstance.gameObject);
        }
        Destroy(texture);
        yield return null;
    }
    public Texture2D LoadOrGenerateTexture(string aJerseyId, CharacterVariation.CharacterType cType, CostumeConfigurator costumeConfigPrefab, string aFrontText = "", string aBackText = "")
    {
        string fileName = GetTextureName(aJerseyId, cType);

        Texture2D texture = new Texture2D(rt_Width, rt_Height, TextureFormat.RGB24, true);

        // A cache-only read like the hero variant, but the file name has no "_Hero" suffix.
        LoadTextureFromFile(fileName, texture);

        return texture;
    }

    void GenerateTexture(string aJerseyId, CharacterVariation.CharacterType cType, CostumeConfigurator costumeConfigPrefab, ref Texture2D texture)
    {
        string fileName = GetTextureName(aJerseyId, cType);

        string path = GetTexturePath(fileName, "jpg");
        // Bakes synchronously when the file is missing or ForceOverwriteTexture is set, writing
        // over any existing JPG.
        if (!File.Exists(path) || ForceOverwriteTexture)
        {
            CostumeConfigurator costumePrefabInstance = GameObject.Instantiate(costumeConfigPrefab, SSCostumeBaker.RenderRoot.transform, false);

            costumePrefabInstance.CurrentCostume = cType;
            
            SSCostumeBaker.BakeTexture( rt_Width, rt_Height, texture);

            SaveTextureToFile(texture, fileName);

            GameObject.Destroy(costumePrefabInstance.gameObject);
        }
    }

    string GetTextureName(string aJerseyId, CharacterVariation.CharacterType cType)
    {
        // Placeholder {0} (the folder name) is skipped, so the prefix, jersey id and type are
        // joined with underscores; for example, jersey "A12" gives "ss_costume_A12_" followed by
        // the type name. A null jersey id throws.
        return string.Format("{1}_{2}_{3}", teamCostumeFolder, teamCostumePrefix, aJerseyId.ToString(), cType.ToString());
    }

    string GetTexturePath(string fileName, string extension)
    {
        // For example, "ss_costume_A12_X" with "jpg" becomes persistentDataPath +
        // "/TeamCostume/ss_costume_A12_X.jpg".
        return Application.persistentDataPath + "/TeamCostume/" + fileName + "." + extension;
    }

    void SaveTextureToFile(Texture2D textureToWrite, string fileName)
    {
        string path = GetTexturePath(fileName, "jpg");
        string directoryPath = Path.GetDirectoryName(path);
        // Creates the TeamCostume folder on the first save and leaves an existing folder as it is.
        Directory.CreateDirectory(directoryPath);

        byte[] itemBGBytes = textureToWrite.EncodeToJPG();

        // Both branches create or overwrite the file the same way; only the log message differs.
        if (File.Exists(path))
        {
            Debug.Log("CostumeLoader : Writting texture on existing file");
            //Using same name will replace the file
            File.WriteAllBytes(path, itemBGBytes);
        }
        else
        {
            Debug.Log("CostumeLoader : Creating new Texture : "+Path.GetFileName(fileName) );
            //Using same name will replace the file
            File.WriteAllBytes(path, itemBGBytes);
        }
    }
    bool LoadTextureFromFile( string fileName, Texture2D outputTexture )
    {
        byte[] fileData;

        string path = GetTexturePath(fileName, "jpg");
        if (File.Exists(path))
        {
            fileData = File.ReadAllBytes(path);
            // Passing true marks the texture non-readable after upload, so its pixels can't be
            // read back or re-encoded later.
            outputTexture.LoadImage(fileData, true); //..this will auto-resize the texture dimensions.
            return true;
        }

        // A missing file leaves the texture untouched and returns false, which the coroutines take
        // as the cue to bake.
        return false;
    }
    /// <summary>
    /// Each member's value is its edge length in pixels.
    /// </summary>
    public enum eCostumeResolution
    {
        R_128x128 = 128,
        R_256x256 = 256,
        R_512x512 = 512,
        R_1024x1024 = 1024,
        R_2048x2048 = 2048
    }
}
