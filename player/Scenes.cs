// The host's part that Unity's scene files would do: for each scene name the code loads, the root GameObjects with the game's
// real components and the few field values the jobs need; and the prefabs and assets the code asks for by name.
// Everything else is what a scene without art holds: the engine stand-in fills engine-type fields with blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CMSUtility;
using I2.Loc;
using JetFuel.GooglePlayGameServices;
using ss;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        public const string First = "Bootstrapper";
        public const string LoadingScene = "LoadingScene";
        public const string Home = "Home";
        public const string Startup = "Startup";
        public const string BallPhysics = "ballphysics";

        /// <summary>The stadium scenes ss.LoadScene adds to a match (names as CamerasHandler checks them).</summary>
        public static readonly string[] Stadiums =
        {
            "EdenGardens", "EdenGardens_Night", "Wankhede_stadium", "Wankhede_stadium_Night", "Newzealand_Stadium",
            "Lords_Stadium", "MelbourneStadium", "Barbados_Stadium", "Sharjah_Stadium", "Sharjah_Stadium_Night",
            "SouthAfrica_Stadium"
        };

        /// <summary>
        /// The content tables: StaticGameData field name → content file name (without ".json"/".txt"), as the game server's
        /// cms/ folder holds them. A field not listed here stays empty (_QuickMatchBaserRewardDBURL: no reader, no file).
        /// </summary>
        public static readonly KeyValuePair<string, string>[] Tables =
        {
            Table("_LevelUpDBURL", "LevelUpData"),
            Table("_EventModePlayerCricketerDBURL", "EventMode_PlayerCricketerData"),
            Table("_EventModeOpponentCricketerDBURL", "EventMode_OpponentCricketerData"),
            Table("_EventModdeOppTeamDBURL", "EventMode_OpponentTeamData"),
            Table("_EventModdeGlobalDataURL", "EventMode_GlobalData"),
            Table("_EventModeCricketerStaminaDBURL", "CricketerStamina"),
            Table("_NotificationDBURL", "NotificationData"),
            Table("_LegendaryCrickterDBURL", "LegendaryMode_CricketerData"),
            Table("_LegendaryTeamDBURL", "LegendaryMode_TeamData"),
            Table("_LegendaryMatchDBURL", "LegendaryMode_MatchData"),
            Table("_LegendarySetOfMatchesDBURL", "Legendary_SetOfMatchesData"),
            Table("_LegendaryEventDBURL", "Legendary_EventDB"),
            Table("_LegendaryWinReputationDBURL", "LegendaryWin_Reputation"),
            Table("_LegendaryLoseReputationDBURL", "LegendaryLose_Reputation"),
            Table("_GlobalDBURL", "GlobalData"),
            Table("_BowlingBucketDBURL", "BowlingBucketData"),
            Table("_TipDBURL", "TipData"),
            Table("_StoreDBURL", "StoreData"),
            Table("_AIScoreLogicDBURL", "AIScoreCalculationData"),
            Table("_BatZonePowerDBURL", "BatZonePower"),
            Table("_DynamicMatchSummaryDBURL", "DynamicMatchSummary"),
            Table("_RunRateMatchSummaryDBURL", "RunRateMatchSummary"),
            Table("_BadwordsDBURL", "Badwords"),
            Table("_AdDataDBURL", "AdvertsData"),
            Table("_OfflineCricketerDBURL", "Offline_CricketerData"),
            Table("_OfflineTeamDBURL", "Offline_TeamData"),
            Table("_OfflineFixtureBDURL", "Offline_FixtureData"),
            Table("_SeasonModeDBURL", "SeasonModeData"),
        };

        /// <summary>The UiScreenManager dialogs, by the names the code asks ShowPopup for, with the component each carries.</summary>
        public static readonly KeyValuePair<string, Type>[] Dialogs =
        {
            Dialog("PfGenericPopup2Btn", typeof(UiDialog)),
            Dialog("PfSettingPopup", typeof(SettingPopup)),
            Dialog("PfPlayerProfilePopup", typeof(PlayerProfilePopup)),
            Dialog("PfCreditPopup", typeof(CreditPopup)),
            Dialog("PfHelpPopup", typeof(UiDialog)),
            Dialog("PfExitPopup", typeof(ExitCounterPopup)),
            Dialog("PfResumeMatchPopup", typeof(ResumeMatchPopup)),
            Dialog("PfCongratulationPopup", typeof(CongratulationPopup)),
            Dialog("PfEventUnlockedPopup", typeof(UiDialog)),
            Dialog("PfNotInternetPopup", typeof(UiDialog)),
            Dialog("PfNotAdsPopupiOS", typeof(UiDialog)),
            Dialog("PfMatchInfoPopup", typeof(UiDialog)),
            Dialog("PfLoseRpPopup", typeof(LoseRpPopup)),
            Dialog("PfNoEnergyPopup", typeof(NoEnergyPopup)),
            Dialog("PfPausePopup", typeof(PausePopup)),
            Dialog("PfSeasonModePausePopup", typeof(PausePopup)),
            Dialog("PfRestartPopup", typeof(RestartPopup)),
            Dialog("PfPurchaseItemPopup", typeof(PurchaseItemPopup)),
            Dialog("PfSeasonModeRewardPopup", typeof(SeasonModeRewardPopup)),
            Dialog("PfUiSeasonModeCongratulationPopup", typeof(SeasonModeCongratulationPopup)),
            Dialog("PfChangeTeamConfirmationPopup", typeof(PfChangeTeamConfirmationPopup)),
            Dialog("PfPermissionPopup", typeof(PermissionPopup)),
        };

        /// <summary>The game server stand-in's address (ends with "/"), as Register got it.</summary>
        public static string ContentUrl { get; private set; }

        private static GameObject sGenericDialog;
        private static UiDialog[] sDialogs;
        private static UiTopBar sTopBar;

        /// <summary>Registers every scene builder and asset; contentUrl is the game server stand-in's address.</summary>
        public static void Register(string contentUrl)
        {
            ContentUrl = contentUrl;
            // The content address: FileManager syncs from it, the net check and RestManager ask it.
            FileManager._BaseURL = contentUrl;
            FileManager._GameName = "CMS";
            InternetReachabilityVerifier.DefaultURL = contentUrl + "getTimestamp.php";

            BuildAssets();

            // Build index = registration order: Bootstrapper is 0 (BuildConfig's "case 0").
            Engine.RegisterScene(First, BuildBootstrapper);
            Engine.RegisterScene(LoadingScene, BuildLoadingScene);
            Engine.RegisterScene(Home, BuildHome);
            Engine.RegisterScene(Startup, BuildStartup);
            Engine.RegisterScene(BallPhysics, BuildBallPhysics);
            foreach (string stadium in Stadiums)
            {
                string name = stadium;
                Engine.RegisterScene(name, () => BuildStadium(name));
            }
        }

        // ---- scenes ----

        /// <summary>
        /// The first scene: the persistent managers (each keeps itself with DontDestroyOnLoad), the content and data
        /// singletons, and LoadHome, which reads the launch tables and then switches to Home.
        /// </summary>
        private static void BuildBootstrapper()
        {
            // Awake runs in the order components are added: FileManager and the data singletons first (LoadHome.OnEnable
            // and BuildConfig's sceneLoaded ask FileManager.Instance), CMainCamera before CamerasHandler (its OnEnable reads
            // CMainCamera.Cam), CamerasHandler before VRManager (its Awake reads vrMainCamera).
            BuildGameData();

            GameObject buildConfig = new GameObject("BuildConfig");
            buildConfig.AddComponent<BuildConfig>();

            GameObject mainController = new GameObject("MainController");
            mainController.AddComponent<MainContoller>();
            GameObject fade = Child(mainController, "SceneTransition");
            fade.AddComponent<Image>();
            fade.AddComponent<SceneTransitionHandler>();

            GameObject cMainCamera = new GameObject("CMainCamera");
            cMainCamera.AddComponent<Camera>();
            cMainCamera.AddComponent<CMainCamera>();

            // The VR rig. Its root is kept at once, so that what VRManager later detaches from it (the camera on
            // Bootstrapper, the player going Home) stays with the kept objects.
            GameObject rig = new GameObject("VRManager");
            UnityEngine.Object.DontDestroyOnLoad(rig);
            GameObject player = Child(rig, "Player");
            GameObject mainCam = Child(player, "Main Camera");
            mainCam.tag = "MainCamera";
            Camera vrCamera = mainCam.AddComponent<Camera>();
            mainCam.AddComponent<AudioListener>();
            GameObject reticle = Child(mainCam, "GvrReticlePointer");
            reticle.AddComponent<CustomReticlePointer>();
            GameObject controllerPointer = Child(player, "GvrControllerPointer");
            // No Daydream controller: its pointer is off, and the keyboard and joystick play (InputControllerHandler).
            controllerPointer.SetActive(false);
            GameObject helmet = Child(player, "Helmet");
            GameObject eventSystem = Child(rig, "GvrEventSystem");
            eventSystem.AddComponent<EventSystem>();
            GvrPointerInputModule gvrInput = eventSystem.AddComponent<GvrPointerInputModule>();
            VRMainCamera vrMainCamera = mainCam.AddComponent<VRMainCamera>();
            vrMainCamera.gvrEventSystem = gvrInput;
            GameObject restartCanvas = Child(rig, "RestartQuickPlayCanvas");
            restartCanvas.SetActive(false);
            Set(vrMainCamera, "restartQuickPlayCanvas", restartCanvas);

            GameObject camerasHandlerRoot = new GameObject("CamerasHandler");
            GameObject uiCameraObject = Child(camerasHandlerRoot, "UICamera");
            Camera uiCamera = uiCameraObject.AddComponent<Camera>();
            CamerasHandler camerasHandler = camerasHandlerRoot.AddComponent<CamerasHandler>();
            Set(camerasHandler, "vrMainCamera", vrCamera);
            Set(camerasHandler, "cMainCamera", cMainCamera.GetComponent<Camera>());
            // Serialized in the scene; the code itself only finds it on Startup, but uses it in every match.
            Set(camerasHandler, "uiCamera", uiCamera);
            // Found when a match loads; none before.
            Set(camerasHandler, "renderCamera", null);
            // The hero's head and its camera mount join at run time (found by tag, HeadMountObject); none before.
            Set(camerasHandler, "telreliaHeadMesh", null);
            Set(camerasHandler, "cameraMountObjectTelreliaHead", null);

            GameObject inputRoot = new GameObject("InputControllerHandler");
            InputControllerHandler input = inputRoot.AddComponent<InputControllerHandler>();

            UiScreenManager screens = BuildUiRoot();

            VRManager vr = rig.AddComponent<VRManager>();
            vr.pCameraHandlerInstance = camerasHandler;
            vr.pInputHandlerInstance = input;
            Set(vr, "mainCam", mainCam.transform);
            Set(vr, "playerTrns", player.transform);
            Set(vr, "helmet", helmet.transform);
            Set(vr, "gvrControllerPointer", controllerPointer);
            Set(vr, "gvrRecticlePointer", reticle);
            // Serialized in the scene; the code finds it again only on Startup, but uses it from the first Home.
            Set(vr, "mUIScreenManager", screens);
            BuildVrCanvas(rig, vr);
            // The controller's stick as a swipe: a full tilt counts as a 100-pixel swipe (CoreBattingScript scales a
            // swipe by 0.1 into the bat's push); a lofted shot keeps its table's height (GamePlayParams).
            vr.multiplierValue = 100f;
            vr.multiplierForCB = 1f;
            vr.yValue = 1f;

            GameObject vibration = new GameObject("VibrationSetting");
            vibration.AddComponent<VibrationSetting>();

            GameObject playerClass = new GameObject("PlayerClass");
            playerClass.AddComponent<PlayerClass>();

            BuildConsole();
            BuildDebugTools();

            GameObject loadHome = new GameObject("LoadHome");
            loadHome.AddComponent<LoadHome>();
        }

        /// <summary>The scene every switch goes through: the loading screen, which adds the next scene.</summary>
        private static void BuildLoadingScene()
        {
            GameObject root = new GameObject("LoadingCanvas");
            Canvas canvas = root.AddComponent<Canvas>();
            ss.Loading loading = root.AddComponent<ss.Loading>();
            Set(loading, "_Canvas", canvas);
            // The tip line: SetTip picks a tip term, I2's Localize writes its text. Loading shows it when asked.
            GameObject tips = loading._LoadingTips;
            tips.SetActive(false);
            tips.AddComponent<Text>();
            tips.AddComponent<Localize>();
            tips.AddComponent<SetTip>();
            loading._ImageTitle.SetActive(false);
        }

        /// <summary>The main menu: the Home screen with its middle panel and bottom tabs, and CommonLevel, which unloads LoadingScene.</summary>
        private static void BuildHome()
        {
            GameObject root = new GameObject("UiHome");
            root.AddComponent<Canvas>();
            root.AddComponent<GraphicRaycaster>();
            GameObject panel = Child(root, "Panel");
            GameObject middle = Child(panel, "MiddlePanel");
            middle.tag = "MiddlePanel";
            middle.AddComponent<UIHomeMiddleBarForVR>();

            GameObject bottomBar = Child(panel, "BottomBar");
            List<Text> tabs = new List<Text>();
            foreach (string tab in new[] { "Home", "Legend", "PremierLeague", "Events", "PlayerCards", "Store" })
            {
                GameObject button = Child(bottomBar, "Btn" + tab);
                button.AddComponent<Image>();
                button.AddComponent<Button>();
                tabs.Add(Child(button, "Text" + tab).AddComponent<Text>());
            }

            GameObject[] eventScreens = BuildEventScreens(root);
            UiHome home = root.AddComponent<UiHome>();
            Set(home, "mPanel", middle);
            Set(home, "_MiddlePanel", middle);
            Set(home, "_ButtonText", tabs);
            home._PfUiTopBar = sTopBar;
            // Shown by the code when needed.
            home.guide.SetActive(false);
            home.healthNsafety.SetActive(false);
            home.exitCounterGO.SetActive(false);
            home.connectionLostPopUp.SetActive(false);
            home._PanelLoading.SetActive(false);
            home._OfflinePanel.SetActive(false);
            BuildEconomyScreens(root);
            BuildHomeScreens(root, home);
            BuildQuickPlayScreens(root, home, middle);
            BuildSeasonScreens(root);
            foreach (GameObject screen in eventScreens)
            {
                screen.SetActive(true);
            }

            GameObject level = new GameObject("CommonLevel");
            CommonLevel commonLevel = level.AddComponent<CommonLevel>();
            GameObject homeData = Child(level, "DownloadHomeScreenData");
            CheckStatus status = homeData.AddComponent<CheckStatus>();
            homeData.AddComponent<DownloadHomeScreenData>();
            commonLevel._WaitPool = new[] { status };
        }

        /// <summary>
        /// The re-entry after ObjectExtension.DestroyAllSavedObjects (retry, restart): rebuilds what that destroyed (the
        /// game data root, the UI root, the vibration setting) and runs the data chain again through LoadHome.
        /// </summary>
        private static void BuildStartup()
        {
            BuildGameData();
            BuildUiRoot();
            GameObject vibration = new GameObject("VibrationSetting");
            vibration.AddComponent<VibrationSetting>();
            GameObject loadHome = new GameObject("LoadHome");
            loadHome.AddComponent<LoadHome>();
        }

        /// <summary>A stadium: its ground (the ball bounces and rolls on it); the rest is art and crowd, which a scene without art does not have.</summary>
        private static void BuildStadium(string name)
        {
            GameObject stadium = new GameObject(name);
            BoxCollider ground = Child(stadium, "Ground").AddComponent<BoxCollider>();
            ground.center = new Vector3(0f, -0.5f, 0f);
            ground.size = new Vector3(200f, 1f, 200f);
            BuildAdBoards(stadium);
            BuildCrowd(stadium);
        }

        // ---- parts several scenes share ----

        /// <summary>
        /// The game data root (a DontDestroyOnLoad component keeps it): the content download, the tables, the terms, the
        /// services the game calls, and the sound manager. ProfileManager joins it at run time (LoadHome).
        /// </summary>
        private static GameObject BuildGameData()
        {
            GameObject data = new GameObject("GameData");
            data.AddComponent<DontDestroyOnLoad>();
            data.AddComponent<FileManager>();
            DownloadManager download = data.AddComponent<DownloadManager>();
            download._ForceUpdate = data.AddComponent<ForceUpdateCheck>();
            data.AddComponent<RestManager>();
            data.AddComponent<TimeSynchronizer>();
            data.AddComponent<InternetReachabilityVerifier>();

            StaticGameData tables = data.AddComponent<StaticGameData>();
            foreach (KeyValuePair<string, string> table in Tables)
            {
                Set(tables, table.Key, table.Value);
            }
            // The content is shipped plain.
            tables._Encrypted = false;
            tables._FTUEParam = LegendTutorialParams();
            tables._EventSpecificFTUE = EventParams();

            data.AddComponent<I2Utility>();
            data.AddComponent<GameSocialAdapter>();
            data.AddComponent<ShowToast>();
            data.AddComponent<UiBadgeManager>();
            data.AddComponent<ClaimRewardLocalNotificationManager>();

            SoundManager sound = data.AddComponent<SoundManager>();
            Set(sound, "_No_Sfx_AudioSource_Pool", 4);
            Set(sound, "_No_Music_AudioSource_Pool", 2);
            Set(sound, "_NoCommentaryAudioCource", 2);
            List<SoundManager.AudioMixerGroupContainer> groups = new List<SoundManager.AudioMixerGroupContainer>();
            foreach (SoundManager.AudioMixerGroupType type in Enum.GetValues(typeof(SoundManager.AudioMixerGroupType)))
            {
                groups.Add(new SoundManager.AudioMixerGroupContainer(new AudioMixerGroup { name = type.ToString() }, type));
            }
            Set(sound, "_AudioMixerContainer", groups);
            return data;
        }

        /// <summary>The screen manager's canvas (kept through ObjectExtension), with the dialogs it shows and the UI animations.</summary>
        private static UiScreenManager BuildUiRoot()
        {
            GameObject ui = new GameObject("UiScreenManager");
            ui.AddComponent<Canvas>();
            ui.AddComponent<GraphicRaycaster>();
            UiScreenManager screens = ui.AddComponent<UiScreenManager>();
            Set(screens, "_DialogPrefab", sGenericDialog);
            screens._UiDialog = sDialogs;
            ui.AddComponent<UiAnimationManager>();
            return screens;
        }

        /// <summary>The debug console, closed.</summary>
        private static void BuildConsole()
        {
            GameObject console = new GameObject("CommandConsole");
            GameObject panel = Child(console, "ConsolePanel");
            Text output = Child(panel, "ConsoleText").AddComponent<Text>();
            InputField field = Child(panel, "ConsoleInput").AddComponent<InputField>();
            panel.SetActive(false);
            CommandConsole commands = console.AddComponent<CommandConsole>();
            Set(commands, "_Panel", panel);
            Set(commands, "_TextField", output);
            Set(commands, "_InputField", field);
            console.AddComponent<GeneralCommands>();
        }

        // ---- prefabs and Resources assets ----

        private static void BuildAssets()
        {
            List<UiDialog> dialogs = new List<UiDialog>();
            foreach (KeyValuePair<string, Type> dialog in Dialogs)
            {
                dialogs.Add(BuildDialog(dialog.Key, dialog.Value, DialogParts(dialog.Key)));
            }
            sDialogs = dialogs.ToArray();
            sGenericDialog = BuildDialog("PfGenericPopup", typeof(UiDialog)).gameObject;
            sDialogs = sDialogs.Concat(BuildLegendDialogs()).ToArray();

            sTopBar = Engine.BuildAsset("PfUiTopBar", go => BuildTopBar(go.AddComponent<UiTopBar>())).GetComponent<UiTopBar>();
            BuildEconomyAssets();
            BuildSeasonAssets();

            BuildMatchAssets();
            AssetRegistry.Register("Audio/PfSoundManagerRuntime",
                Engine.BuildAsset("PfSoundManagerRuntime", go =>
                {
                    SoundManagerRuntime sounds = go.AddComponent<SoundManagerRuntime>();
                    FillSoundList(sounds);
                    VoiceOvers(sounds);
                }));
            AssetRegistry.Register("CutScene/pfCutSceneDB",
                Engine.BuildAsset("pfCutSceneDB", go => go.AddComponent<CutSceneDB>()));
            AssetRegistry.Register("TeamCostume/pfCharacterVariationDB",
                Engine.BuildAsset("pfCharacterVariationDB", go => CharacterDB(go.AddComponent<CharacterVariationDB>())));
        }

        /// <summary>
        /// A dialog prefab: the dialog component, its panel and texts, and buttons named as UiDialog matches them (all four,
        /// or those the parts give).
        /// </summary>
        private static UiDialog BuildDialog(string name, Type type, Action<UiDialog> parts = null)
        {
            UiDialog dialog = null;
            Engine.BuildAsset(name, go =>
            {
                dialog = (UiDialog)go.AddComponent(type);
                // The panel's and the title's backgrounds (SetBGColor, SetTitleColor tint them).
                dialog._MainPanel.gameObject.AddComponent<Image>();
                go.AddComponent<Image>();
                if (parts != null)
                {
                    parts(dialog);
                    return;
                }
                List<Text> labels = new List<Text>();
                foreach (string button in new[] { "btn_ok", "btn_cancel", "btn_yes", "btn_no" })
                {
                    GameObject buttonObject = Child(dialog._MainPanel.gameObject, button);
                    buttonObject.AddComponent<Image>();
                    buttonObject.AddComponent<Button>();
                    labels.Add(Child(buttonObject, "Text").AddComponent<Text>());
                }
                dialog._TextButton = labels.ToArray();
            });
            return dialog;
        }

        // ---- the economy: wallet in the top bar, store (screen 5), player cards (screen 9), their popups ----

        private static UIStoreSingleProduct sProductTile;
        private static Text sListHeader;

        /// <summary>
        /// The store and player cards tabs, children of the Home screen (UiOverlayScreen joins its parent),
        /// hidden until their tab shows them.
        /// </summary>
        private static void BuildEconomyScreens(GameObject home)
        {
            UiStore store = Child(home, "UiStore").AddComponent<UiStore>();
            store._StartDeActive = true;
            store._PfProduct = sProductTile;
            store._PfCategory = sListHeader;
            store._Content = Child(store.gameObject, "Content").transform;
            UiPlayerCards cards = Child(home, "UiPlayerCards").AddComponent<UiPlayerCards>();
            cards._StartDeActive = true;
            cards._PfCard = sProductTile;
            cards._PfHeader = sListHeader;
            cards._Content = Child(cards.gameObject, "Content").transform;
        }

        /// <summary>
        /// What the top bar prefab holds for the wallet (energy slots, the reward animation with its flying
        /// icons, the energy button's press animation), the store's prefabs and popups, the level-up popup.
        /// </summary>
        private static void BuildEconomyAssets()
        {
            sTopBar._EnergyBarList = Slots(sTopBar.gameObject, "EnergySlot");
            UiAnimation animation = Engine.BuildAsset("UiAnimation", go => go.AddComponent<UiAnimation>()).GetComponent<UiAnimation>();
            animation.transform.SetParent(sTopBar.transform, false);
            animation._RefUiTopBar = sTopBar;
            sTopBar._RefUiAnimation = animation;
            foreach (GameObject icon in new[] { animation._XpAnimation, animation._RpAnimation, animation._CoinAnimation, animation._GemAnimation,
                animation._EventTicketAnimation, animation._EnergyAnimation, animation._CardAnimation, sTopBar._AnimationTicket, sTopBar.IconEventTicket })
            {
                icon.AddComponent<Image>();
            }
            UnityEditor.Events.UnityEventTools.AddPersistentListener(sTopBar._BtnEnergy.onClick, sTopBar.OnEnergy);
            sTopBar._BtnEnergy.gameObject.AddComponent<UiAnimationHandler>();

            sProductTile = Engine.BuildAsset("PfUIStoreSingleProduct", go =>
            {
                UIStoreSingleProduct tile = go.AddComponent<UIStoreSingleProduct>();
                tile._TextInfo = go.AddComponent<Text>();
            }).GetComponent<UIStoreSingleProduct>();
            sListHeader = Engine.BuildAsset("PfListHeader", go => go.AddComponent<Text>()).GetComponent<Text>();
            GameObject currencyIcon = Engine.BuildAsset("PfIconCurrency", go => go.AddComponent<EventRewards>());
            AssetRegistry.Register("cardpack_default", new Texture2D(2, 2));

            StorePopup storePopup = (StorePopup)BuildDialog("PfStorePopup", typeof(StorePopup));
            storePopup._TextTitle.gameObject.AddComponent<Localize>();
            storePopup._LDuplicateCricketer.gameObject.SetActive(false);
            GameObject storeItem = Engine.BuildAsset("StoreItem", go => go.AddComponent<UIStorePopupItem>());
            storeItem.transform.SetParent(storePopup._MainPanel, false);
            Set(storePopup, "_StoreItemPrefab", storeItem);
            Button buy = storePopup._TextButton[0].transform.parent.GetComponent<Button>();
            buy.transform.SetParent(storePopup._BuyPanel.transform, false);
            Set(storePopup, "_BuyButton", buy);
            storePopup._BtnContinue = storePopup._TextButton[2].transform.parent.gameObject;
            storePopup._TextBtnContinue = storePopup._TextButton[2];

            PurchaseConfirmationPopup confirmation = (PurchaseConfirmationPopup)BuildDialog("PfPurchaseConfirmationPopup", typeof(PurchaseConfirmationPopup));
            confirmation._PfIconCurrency = currencyIcon;
            LevelUpPopup levelUp = (LevelUpPopup)BuildDialog("PfLevelUpPopup", typeof(LevelUpPopup));
            // LevelUpPopup's own Awake stands in for UiDialog's, so its Continue button is wired in the prefab.
            levelUp._BtnContinue = levelUp._TextButton[0].transform.parent.GetComponent<Button>();
            UnityEditor.Events.UnityEventTools.AddIntPersistentListener(levelUp._BtnContinue.onClick, levelUp.ButtonClick, UiDialog.BTN_OK);
            UiDialog purchased = BuildDialog("PfPromocodeRedeemRewardPopup", typeof(PromocodeRedeemRewardPopup));

            NoEnergyPopup noEnergy = (NoEnergyPopup)Array.Find(sDialogs, d => d.name == "PfNoEnergyPopup");
            noEnergy._EnergyBarList = Slots(noEnergy.gameObject, "EnergySlot");
            foreach (Text label in noEnergy._TextButton)
            {
                label.transform.parent.gameObject.AddComponent<UiAnimationHandler>();
            }
            sDialogs = sDialogs.Concat(new UiDialog[] { storePopup, confirmation, levelUp, purchased }).ToArray();
        }

        /// <summary>The energy bar's slots: as many Images as the bar can hold (GlobalData's _MaxEnergy, at most 5).</summary>
        private static List<Image> Slots(GameObject parent, string name)
        {
            List<Image> slots = new List<Image>();
            for (int i = 0; i < 5; i++)
            {
                slots.Add(Child(parent, name + i).AddComponent<Image>());
            }
            return slots;
        }

        // ---- helpers ----

        private static KeyValuePair<string, string> Table(string field, string file)
        {
            return new KeyValuePair<string, string>(field, file);
        }

        private static KeyValuePair<string, Type> Dialog(string name, Type type)
        {
            return new KeyValuePair<string, Type>(name, type);
        }

        private static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        /// <summary>
        /// Sets a serialized field (public or private) as the scene would hold it. A blank placeholder the engine put
        /// there (a child GameObject named after the field) gives way to the value.
        /// </summary>
        private static void Set(object target, string fieldName, object value)
        {
            FieldInfo field = null;
            for (Type t = target.GetType(); t != null && field == null; t = t.BaseType)
            {
                field = t.GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            }
            if (field == null)
            {
                throw new MissingFieldException(target.GetType().Name, fieldName);
            }
            object old = field.GetValue(target);
            field.SetValue(target, value);
            Component owner = target as Component;
            GameObject placeholder = old is GameObject ? (GameObject)old : old is Component ? ((Component)old).gameObject : null;
            GameObject now = value is GameObject ? (GameObject)value : value is Component ? ((Component)value).gameObject : null;
            if (owner != null && placeholder != null && placeholder != now && placeholder.name == fieldName
                && placeholder.transform.parent == owner.transform)
            {
                UnityEngine.Object.DestroyImmediate(placeholder);
            }
        }
    }
}
