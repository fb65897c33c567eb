/// <summary>
/// Single persistent instance holding the vibration flag, saved in player prefs.
/// </summary>
public class VibrationSetting : UnityEngine.MonoBehaviour
{
    public bool isVibrationOn = true;

    public static VibrationSetting Instance { get; private set; }


    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            ObjectExtension.DontDestroyOnLoad(gameObject);

        }
        else
        {
            // A later copy removes itself so only the first instance stays across scenes.
            DestroyImmediate(gameObject);
        }
    }

    private void Start()
    {
        if (PlayerPrefsPlus.HasKey("KEY_VIBRATION_ON"))
        {
            isVibrationOn = PlayerPrefsPlus.GetBool("KEY_VIBRATION_ON");
        }
        else
        {
            // On first run, saves the default of on so the key exists after this.
            SetVibrationOn(true);
        }
    }

    public void SetVibrationOn(bool isOn)
    {
        isVibrationOn = isOn;
        PlayerPrefsPlus.SetBool("KEY_VIBRATION_ON", isOn);
    }
}
