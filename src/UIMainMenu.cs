/*
 * Main menu controller: starts the menu background music on Start, opens the legendary or
 * quick-match panel on button taps, and grants grind currency. It exposes a lazily found static
 * Instance for other code.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMainMenu : MonoBehaviour {

    public GameObject LegendaryMode;
    public GameObject QuickMatch;

    public Text _TextGrindCurrency;
    public Text _TextPremiumCurrency;
    public Text _TextHealthPack;
    public Text _TextEnergyDrink;

    private static UIMainMenu sUIMainMenu = null;

    #region PRIVATE_MEMBERS
    private int mMatchNo = 0;
    #endregion

    #region PUBLIC_METHODS
    public static UIMainMenu Instance {
        get {
            // The lookup runs on first access, and again once the cached menu is destroyed,
            // because Unity's null check treats it as null. It returns null if no menu is in the
            // scene.
            if(sUIMainMenu == null) {
                sUIMainMenu = FindObjectOfType<UIMainMenu>();
            }
            return sUIMainMenu;
        }
    }
    #endregion
    #region UNITY_CALLBACKS

    // Use this for initialization
    void Start () {
        SoundManager.Instance.PlayMusicSound(SoundManager.MUSIC.MENU_BG, true, 1.0f, SoundManager.AudioMixerGroupType.MIXER_MUSIC);
    }

    // Update is called once per frame
    void Update () {

    }

    public void OnLegendaryMode() {
        LegendaryMode.SetActive(true);
    }
    public void OnQuickMatch() {
        QuickMatch.SetActive(true);
    }

    public void OnGrindAdd() {
        // Adds a fixed 50 grind currency per tap, then refreshes the menu HUD.
        ProfileManager.Instance.AddGrindCurrency(50, false, true, null);
        UpdateMainMenuHud();
    }

    public void OnXPAdd() {
    }

    public void OnXPMinus() {
    }

    public void UpdateMainMenuHud() {
    }
    #endregion

    public void OnLocalizationTest() {
        // mMatchNo cycles 0, 1, 2, 3 and wraps back to 0 on the fourth tap.
        mMatchNo += 1;

        if (mMatchNo == 4) {
            mMatchNo = 0;
        }
    }
    #region PRIVATE_METHODS
    #endregion
}
