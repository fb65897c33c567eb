/*
 * Loads the build settings at startup and keeps them for the whole session. Awake decodes a text
 * resource with CryptAndDerypt and parses it as JSON into a BuildConfiguration, or fills defaults
 * when the resource is empty. The component outlives scene changes and listens for scene loads,
 * handing the CMS production flag to FileManager whenever build index 0 loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class BuildConfiguration
{
    public string bundleVersion;
    public int bundleVersionCode; // Build number for iOS
    public string buildName; // Product Name for iOS and Android

    public bool isCMSProduction;
    public bool isAnalyticsProduction;
    public string PBEnvironment;

    public bool isCheatBuild;
}


public class BuildConfig : MonoBehaviour
{
    public BuildConfiguration _BuildConfig;

    /// <summary>
    /// Assigned in Awake, so Instance is null until then, and a later Awake replaces it.
    /// </summary>
    private static BuildConfig sInstance;

    public static BuildConfig Instance
    {
        get { return sInstance; }
    }

    void Awake()
    {
        sInstance = this;
        // Keeping the object alive across scene loads keeps the sceneLoaded handler attached.
        DontDestroyOnLoad(this);

        TextAsset textAsset = (TextAsset)Resources.Load("biscuit");

        if (textAsset.text.Length > 0)
        {
            // The resource text is encoded, so it is decoded before JsonUtility parses it.
            _BuildConfig = JsonUtility.FromJson<BuildConfiguration>(CryptAndDerypt(textAsset.text));
        }
        else
        {
            //these values are for the Standalone Windows build while using the play mode
            _BuildConfig.buildName = "TelreliaSaga";
            _BuildConfig.bundleVersion = "1.0.0";
            _BuildConfig.bundleVersionCode = 1;
            _BuildConfig.isAnalyticsProduction = false;
            _BuildConfig.isCheatBuild = false;
            _BuildConfig.isCMSProduction = false;
            _BuildConfig.PBEnvironment = "SANDBOX";
        }
    }

    private void OnEnable()
    {
        // The handler is added here and removed in OnDisable, so enabling twice never doubles it.
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        switch (scene.buildIndex)
        {
            case 0: //UI_Title
                FileManager.Instance._ProductionBuild = _BuildConfig.isCMSProduction;
                break;

            case 1: //UI_Gameplay
                break;

            default:
                break;
        }
    }

    private void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    /// <summary>
    /// Each character found in the alphabet at index i becomes the one at (i + 39) % 78, and
    /// characters not found pass through unchanged. Applying it twice maps i to (i + 78) % 78 = i,
    /// so the same call both encodes and decodes. A null input gives an empty string.
    /// </summary>
    public static string CryptAndDerypt(string text)
    {
        string cipherAlphabet = "QDXkW<_(V?cqK.lJ>-*y&zv9prf8biYCFeMxBm6ZnG3H4OuS1UaI5TwtoA#Rs!,7d2@L^gNhj)EP$0";

        char[] textChars = (text ?? string.Empty).ToCharArray();

        for (int i = 0; i < textChars.Length; i++)
        {
            int alphabetIndex = cipherAlphabet.IndexOf(textChars[i]);

            textChars[i] = alphabetIndex < 0 ? textChars[i] : cipherAlphabet[(alphabetIndex + 39) % 78];
        }
        return new string(textChars);
    }
}
