// The match scene, ballphysics: the game manager and the match canvases, the core engine with its batting, bowling,
// fielding, keeper, running, umpire, ball and camera parts, the characters' prefabs, the stadium loader, and the geometry
// the core engine's code measures against (pitch, stumps, bat, pads), set plainly where the game's own numbers put them.
using System;
using System.Collections.Generic;
using System.Linq;
using ss;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// The match: what VRManager and CamerasHandler look up by tag and name when it loads, GameManager (its game play
        /// is added by mode when it loads), the three match canvases (legend, quick play, event: each switches itself off
        /// in the other modes), the core engine, the characters, the stadium loader, and CommonLevel, which makes the scene active
        /// and unloads LoadingScene once the game and the stadium are loaded.
        /// </summary>
        private static void BuildBallPhysics()
        {
            GameObject game = new GameObject("Game");
            GameObject managerObject = Child(game, "GameManager");
            managerObject.SetActive(false);
            GameManager manager = managerObject.AddComponent<GameManager>();
            CheckStatus gameLoaded = managerObject.AddComponent<CheckStatus>();
            Commentator commentator = Child(game, "Commentator").AddComponent<Commentator>();
            commentator._Data = sCommentary;
            manager._Commentator = commentator;
            BuildMatchVfx(game);
            GameObject cutSceneUi = Child(game, "UICutScene");
            cutSceneUi.AddComponent<Canvas>();
            manager._UICutScene = cutSceneUi.AddComponent<UICutScene>();

            GameObject legendUi = Child(game, "UiGame");
            legendUi.SetActive(false);
            legendUi.AddComponent<Canvas>();
            BuildLegendGame(legendUi.AddComponent<UiGame>(), manager);
            GameObject eventUi = Child(game, "UiEventGame");
            eventUi.SetActive(false);
            eventUi.AddComponent<Canvas>();
            BuildEventGame(eventUi.AddComponent<UiEventGame>(), manager);
            GameObject quickPlayUi = Child(game, "UIGameQPM");
            quickPlayUi.SetActive(false);
            quickPlayUi.AddComponent<Canvas>();
            UIGameQPM quickPlay = quickPlayUi.AddComponent<UIGameQPM>();
            quickPlay._RefGameManager = manager;
            quickPlay._PFUISeasonModeHud = sQuickPlayHud;
            quickPlay._PFUISeasonModeBatsmanSelection = sBatsmanSelection;
            quickPlay._PFUISeasonModeScoreBoard = sScoreBoard;
            // The bowler's board is not under the canvas: its children are the HUD prefabs only (CamerasHandler waits
            // for them).
            GameObject bowlerBoard = Child(game, "BowlerBoard");
            Set(quickPlay, "bowlerSpeed", Child(bowlerBoard, "bowlerSpeed").AddComponent<Text>());
            Set(quickPlay, "bowlerName", Child(bowlerBoard, "bowlerName").AddComponent<Text>());
            quickPlay.interCom = bowlerBoard.AddComponent<InterCommunication>();

            CoreEngineInterfaceScript engine = BuildCoreEngine();
            BuildCharacters();

            GameObject cutScenes = new GameObject("CutSceneManager");
            cutScenes.AddComponent<CutSceneManager>();
            GameObject thirdUmpire = new GameObject("ThirdUmpireDisplay");
            thirdUmpire.AddComponent<Animator>();
            thirdUmpire.AddComponent<ThirdUmpireDisplay>();

            GameObject stadium = new GameObject("LoadScene");
            CheckStatus stadiumLoaded = stadium.AddComponent<CheckStatus>();
            stadium.AddComponent<ss.LoadScene>();

            GameObject level = new GameObject("CommonLevel");
            CommonLevel commonLevel = level.AddComponent<CommonLevel>();
            commonLevel._LoadMatchScene = true;
            commonLevel._WaitPool = new[] { gameLoaded, stadiumLoaded };

            GameObject ball = engine.CoreBallModuleObj.GetComponent<CoreBallModuleScript>().ballPhysicsObj;
            GameObject redBall = new GameObject("RedBall");
            redBall.tag = "BallRed";
            redBall.AddComponent<MeshRenderer>();
            GameObject zoneHit = new GameObject("ZoneHit");
            zoneHit.tag = "ZoneHit";
            GameObject director = new GameObject("★ Director Camera Root");
            Child(director, "Director Camera").AddComponent<Camera>();
            GameObject headLeft = new GameObject("HeadRoot_Out_Left");
            headLeft.tag = "HeadRoot_Out_Left";
            headLeft.AddComponent<HeadRootValue>();
            GameObject headRight = new GameObject("HeadRoot_Out_Right");
            headRight.tag = "HeadRoot_Out_Right";
            new GameObject("HeadMount_Telrelia").AddComponent<HeadMountObject>();
            GameObject headLefty = new GameObject("Head_Root_Lefty");
            headLefty.tag = "Head_Root_Lefty";

            // Awake order as the scene's: the core engine and the characters are up before the game manager loads.
            managerObject.SetActive(true);
            quickPlayUi.SetActive(true);
            legendUi.SetActive(true);
            eventUi.SetActive(true);
        }

        /// <summary>The core engine object and the parts it links (CoreEngineInterfaceScript.Start reads each of them).</summary>
        private static CoreEngineInterfaceScript BuildCoreEngine()
        {
            GameObject paramsObject = new GameObject("GameParams");
            paramsObject.AddComponent<GameParamsScript>();

            GameObject playData = new GameObject("GamePlayData");
            playData.SetActive(false);
            GamePlayData data = playData.AddComponent<GamePlayData>();
            data._GamePlayParams = sGamePlayParams;
            playData.SetActive(true);

            GameObject engineObject = new GameObject("CoreEngineInterfaceObj");
            engineObject.SetActive(false);
            CoreEngineInterfaceScript engine = engineObject.AddComponent<CoreEngineInterfaceScript>();
            // Under the engine, the parameters go with the scene: its own GameParamsScript.DontDestroyOnLoad keeps nothing, so
            // the next match's scene reads its own copy.
            paramsObject.transform.SetParent(engineObject.transform, false);

            GameObject ballObject = new GameObject("ballPhysicsObj");
            ballObject.tag = "ball";
            ballObject.SetActive(false);
            Child(ballObject, "Trail").AddComponent<TrailRenderer>();
            ballObject.AddComponent<Rigidbody>();
            ballObject.AddComponent<SphereCollider>();
            ballObject.AddComponent<TrailRenderer>();
            ballObject.AddComponent<MeshRenderer>();
            ballObject.AddComponent<BallTrailColor>();
            ballphysicsScript ball = ballObject.AddComponent<ballphysicsScript>();
            // A cricket ball: the code gives its collider a radius of 0.78 (in the ball's scale) for a delivery.
            ballObject.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
            GameObject replayHit = new GameObject("ReplayHitTrigger");
            SphereCollider replayHitCollider = replayHit.AddComponent<SphereCollider>();
            replayHitCollider.isTrigger = true;
            replayHitCollider.radius = 0.3f;
            ball._ReplayHitTrigger = replayHit.AddComponent<ReplayBatHitTrigger>();

            GameObject ballModuleObject = Child(engineObject, "CoreBallModuleObj");
            CoreBallModuleScript ballModule = ballModuleObject.AddComponent<CoreBallModuleScript>();
            Set(ballModule, "coreEngineInterfaceObj", engineObject);
            Set(ballModule, "ballPhysicsObj", ballObject);

            GameObject battingObject = Child(engineObject, "CoreBattingObj");
            battingObject.tag = "CoreBattingObj";
            CoreBattingScript batting = battingObject.AddComponent<CoreBattingScript>();
            RunScript run = battingObject.AddComponent<RunScript>();
            battingObject.AddComponent<CoreInputControlsScript>();
            batting.coreEngineInterfaceRef = engine;
            Set(batting, "ballObj", ballObject);
            Set(batting, "gameparamsObj", paramsObject);
            Set(batting, "CoreInputControlObj", battingObject);
            run.coreEngineInterfaceRef = engine;
            ballModule.runningScript = run;

            GameObject bowlingObject = Child(engineObject, "CoreBowlingObj");
            CoreBowlingScript bowling = bowlingObject.AddComponent<CoreBowlingScript>();
            Set(bowling, "gameparamsObj", paramsObject);
            GameObject dummyBall = Child(bowlingObject, "DummyBall");
            dummyBall.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
            dummyBall.AddComponent<Rigidbody>();
            dummyBall.AddComponent<SphereCollider>();
            bowling._DummyBall = dummyBall.AddComponent<DummyBallScript>();
            // Where the dummy ball pitched: the shot's ball length is read from it.
            GameObject pitchMarker = new GameObject("BallMarker");
            Set(bowling._DummyBall, "_MarkerObject", pitchMarker);
            Set(bowling, "_BallMarkerObject", pitchMarker.transform);

            GameObject fieldingObject = Child(engineObject, "CoreFieldingObj");
            fieldingObject.tag = "CoreFieldingObj";
            CoreFieldingScript fielding = fieldingObject.AddComponent<CoreFieldingScript>();
            fielding.gameParamsScriptRef = paramsObject.GetComponent<GameParamsScript>();

            GameObject keeperObject = Child(engineObject, "WicketKeeper");
            WicketKeeperScript keeper = keeperObject.AddComponent<WicketKeeperScript>();
            keeper.coreEngineInterfaceRef = engine;

            GameObject cameraObject = Child(engineObject, "CoreCameraObj");
            CoreCameraScript coreCamera = cameraObject.AddComponent<CoreCameraScript>();
            coreCamera.coreEngineInterfaceRef = engine;
            Set(coreCamera, "replayTxt", Child(cameraObject, "replayTxt"));
            coreCamera.replayTxt.AddComponent<Text>();
            Set(fielding, "coreCameraObj", cameraObject);
            Set(batting, "coreCameraObj", cameraObject);

            GameObject umpireObject = Child(engineObject, "umpirescript");
            Umpire umpire = umpireObject.AddComponent<Umpire>();
            umpire.coreEngineInterfaceScriptRef = engine;
            umpireObject.AddComponent<BattingTimingDisplay>();
            umpireObject.AddComponent<DecisionScript>();

            GameObject wickets = BuildWickets(ballModuleObject);
            wicketScript stumps = wickets.GetComponent<wicketScript>();
            Set(keeper, "batsmanEndWicket", stumps._BatsmanEndWicketCollider.gameObject);
            Set(keeper, "bowlerEndWicket", stumps._BowlerEndWicketCollider.gameObject);
            Set(bowling._DummyBall, "_WicketCollider", (BoxCollider)stumps._BatsmanEndWicketCollider);

            Set(ball, "coreEngineInterfaceObj", engineObject);
            Set(ball, "coreBattingObj", battingObject);
            Set(ball, "coreBowlingObj", bowlingObject);
            Set(ball, "coreBallModuleObj", ballModuleObject);
            Set(ball, "coreFieldingModuleObj", fieldingObject);
            Set(ball, "coreCameraObj", cameraObject);
            Set(ball, "wicketsObj", wickets);

            Set(engine, "CoreBallModuleObj", ballModuleObject);
            Set(engine, "CoreBowlingObj", bowlingObject);
            engine.coreFieldingScriptRef = fielding;
            Set(engine, "CoreWKObj", keeperObject);
            Set(engine, "WicketKeeper", keeperObject);
            Set(engine, "CoreBattingObj", battingObject);
            Set(engine, "runningScript", battingObject);
            engine.umpireScriptRef = umpire;
            Set(engine, "CoreCameraObj", cameraObject);

            GameObject pitch = new GameObject("pitch");
            pitch.AddComponent<BoxCollider>().size = new Vector3(3f, 0.2f, 30f);
            pitch.transform.position = new Vector3(0f, -0.1f, 0f);

            ballObject.SetActive(true);
            engineObject.SetActive(true);
            return engine;
        }

        /// <summary>The stumps at both ends (wicketScript puts each stump where the game has it), with the trigger the ball hits.</summary>
        private static GameObject BuildWickets(GameObject ballModule)
        {
            GameObject wicketsObject = new GameObject("Wickets");
            // wicketScript's stumps are local to this: their local z 1.233 comes to -StumpsZ, the middle stump's x to 0.
            wicketsObject.transform.position = new Vector3(-1.774f, -2.13f, -StumpsZ - 1.233f);
            wicketsObject.SetActive(false);
            wicketScript wickets = wicketsObject.AddComponent<wicketScript>();
            wickets.batsmanWickets = Stumps(wicketsObject, "BatsmanStump");
            wickets.bowlingWickets = Stumps(wicketsObject, "BowlerStump");
            wickets.newBatsmanWickets = Stumps(wicketsObject, "BatsmanWicketPart", 5);
            wickets.newBowlingWickets = Stumps(wicketsObject, "BowlerWicketPart", 5);
            // A throw's targets: hit points on the stumps at the keeper's end (0, 1) and the bowler's (2, 3), and points
            // beside them for a miss.
            Set(wickets, "wicketHitPoints", ThrowTargets("WicketHitPoints", 0.05f));
            Set(wickets, "wicketMissPoints", ThrowTargets("WicketMissPoints", 0.6f));
            Set(wickets, "_BatsmanEndWicketCollider", Wicket(ballModule, "BatsmanEndWicket", -StumpsZ));
            Set(wickets, "_BowlerEndWicketCollider", Wicket(ballModule, "BowlerEndWicket", StumpsZ));
            wicketsObject.SetActive(true);
            return wicketsObject;
        }

        /// <summary>
        /// The stumps stand where wicketScript puts them: 27.2 apart (its local z 1.233 and 28.45), so 13.6 from the
        /// pitch's middle, in front of the striker's crease at -12.1 (CoreBattingScript) and behind the bowler's release
        /// at 12.4 (CoreBowlingScript).
        /// </summary>
        private const float StumpsZ = 13.6f;

        /// <summary>A wicket's animated model with the trigger a ball hitting the stumps enters (wicketCollider).</summary>
        private static BoxCollider Wicket(GameObject ballModule, string name, float z)
        {
            GameObject wicket = new GameObject(name);
            wicket.transform.position = new Vector3(0f, 0f, z);
            wicket.AddComponent<Animator>();
            BoxCollider stumps = wicket.AddComponent<BoxCollider>();
            stumps.isTrigger = true;
            stumps.center = new Vector3(0f, 0.36f, 0f);
            stumps.size = new Vector3(0.23f, 0.72f, 0.05f);
            Set(wicket.AddComponent<wicketCollider>(), "CoreBallModuleObj", ballModule);
            return stumps;
        }

        private static GameObject ThrowTargets(string name, float x)
        {
            GameObject targets = new GameObject(name);
            float[] ends = { -StumpsZ, -StumpsZ, StumpsZ, StumpsZ };
            for (int i = 0; i < ends.Length; i++)
            {
                Child(targets, name + i).transform.position = new Vector3(i % 2 == 0 ? -x : x, 0.4f, ends[i]);
            }
            return targets;
        }

        private static GameObject[] Stumps(GameObject parent, string name, int count = 3)
        {
            GameObject[] stumps = new GameObject[count];
            for (int i = 0; i < count; i++)
            {
                stumps[i] = Child(parent, name + i);
                stumps[i].AddComponent<Rigidbody>().isKinematic = true;
            }
            return stumps;
        }

        /// <summary>The character loader with its prefabs (batsman, fielder, keeper), the umpires and the hero model.</summary>
        private static void BuildCharacters()
        {
            GameObject root = new GameObject("pfCharacterVariation");
            root.SetActive(false);
            CharacterLoader loader = root.AddComponent<CharacterLoader>();
            root.AddComponent<CharacterVariation>();
            CostumeLoader costumes = root.AddComponent<CostumeLoader>();
            GameObject baker = Child(root, "CostumeBaker");
            TextureBaker textureBaker = baker.AddComponent<TextureBaker>();
            Set(costumes, "SSCostumeBaker", textureBaker);
            Set(loader, "_BatsManGO", sBatsman);
            Set(loader, "_BatsManOfflineGO", sBatsman);
            Set(loader, "_WickerKeeperGO", sKeeper);
            Set(loader, "_FielderBowlerGO", sFielder);
            Set(loader, "mUmpireGO", Umpire(root, "Umpire"));
            Set(loader, "mLegUmpireGO", Umpire(root, "LegUmpire"));
            object hero = new CharacterLoader.TelreliaModelContainer();
            Set(hero, "_ModelType", SsCommon.EnumStore.TelreliaModelType.Thirty_Five_Years);
            Set(hero, "_Prefab", sHero.gameObject);
            // The legend's young hero (the matches' _WhichTelrelia 0): the same blank model.
            object young = new CharacterLoader.TelreliaModelContainer();
            Set(young, "_Prefab", sHero.gameObject);
            Set(loader, "_List_TelreliaModels", new List<CharacterLoader.TelreliaModelContainer>
            {
                (CharacterLoader.TelreliaModelContainer)hero, (CharacterLoader.TelreliaModelContainer)young
            });
            root.SetActive(true);
        }

        /// <summary>The characters' database: a kit material for each character type (the kits are baked on them).</summary>
        private static void CharacterDB(CharacterVariationDB db)
        {
            List<CharacterTypeDataItem> kits = new List<CharacterTypeDataItem>();
            foreach (CharacterVariation.CharacterType type in Enum.GetValues(typeof(CharacterVariation.CharacterType)))
            {
                CharacterTypeDataItem kit = new CharacterTypeDataItem();
                kit.characterType = type;
                kit.characterMaterial = new Material(Shader.Find("Character/CharacterSurfaceShader")) { name = "Kit_" + type };
                kits.Add(kit);
            }
            Set(db, "_List_CharacterTypeMaterials", kits);
        }

        /// <summary>
        /// A team's costume prefab (Resources "TeamCostume/" + jersey id, for each jersey of the team tables): a kit for
        /// each character type, baked by CostumeLoader's texture baker.
        /// </summary>
        private static void BuildCostumes()
        {
            foreach (string team in new[] { "IND", "AUS", "ENG", "NZ", "HHK", "DFC", "CKG", "VTG", "LHR", "LIR", "LNL", "LSW" })
            {
                string jersey = "Jersey_" + team;
                AssetRegistry.Register("TeamCostume/" + jersey, Engine.BuildAsset(jersey, go =>
                {
                    CostumeConfigurator costume = go.AddComponent<CostumeConfigurator>();
                    List<CostumeConfigurator.CostumeItem> kits = new List<CostumeConfigurator.CostumeItem>();
                    foreach (CharacterVariation.CharacterType type in Enum.GetValues(typeof(CharacterVariation.CharacterType)))
                    {
                        CostumeConfigurator.CostumeItem kit = new CostumeConfigurator.CostumeItem();
                        kit._CharacterType = type;
                        kit._CostumeGO = Child(go, type.ToString());
                        kits.Add(kit);
                    }
                    Set(costume, "_List_Costume", kits);
                }).GetComponent<CostumeConfigurator>());
            }
        }

        /// <summary>The umpire's and players' calls (SoundManager plays one by its type): a blank clip each, named after it.</summary>
        private static void VoiceOvers(SoundManagerRuntime sounds)
        {
            foreach (SoundManager.VOICE_OVER type in Enum.GetValues(typeof(SoundManager.VOICE_OVER)))
            {
                SoundManager.VoiceOver voice = new SoundManager.VoiceOver();
                voice.mType = type;
                voice._AudioClip = new[] { new AudioClip { name = type.ToString() } };
                sounds._VoiceOverList.Add(voice);
            }
        }

        private static GameObject Umpire(GameObject parent, string name)
        {
            GameObject umpire = Child(parent, name);
            umpire.AddComponent<Animator>();
            GameObject model = Child(umpire, "Model");
            model.AddComponent<SkinnedMeshRenderer>();
            Child(Child(model, "MainRoot"), "Root_J");
            return umpire;
        }

        // ---- match prefabs and assets ----

        private static GamePlayParams sGamePlayParams;
        private static CricketCharacter sBatsman;
        private static CricketCharacter sHero;
        private static CricketCharacter sFielder;
        private static CricketCharacter sKeeper;

        private static UIQuickPlayModeHud sQuickPlayHud;
        private static UIQuickPlayModeBatsmanSelection sBatsmanSelection;
        private static UIQuickPlayModeScoreBoard sScoreBoard;

        /// <summary>
        /// The quick play HUD prefabs (HUD, batsman selection, scoreboard; each starts switched off until the game play
        /// shows it): their texts and panels are what a canvas without art holds; the buttons the code looks into (run,
        /// cancel, dive, loft), the current over's six ball slots, the mini map and the tables' first rows are set here.
        /// </summary>
        private static void BuildQuickPlayHudPrefabs()
        {
            sQuickPlayHud = Engine.BuildAsset("PfUISeasonModeHud", go =>
            {
                go.AddComponent<RectTransform>();
                go.AddComponent<CanvasGroup>();
                UIQuickPlayModeHud hud = go.AddComponent<UIQuickPlayModeHud>();
                hud._StartDeActive = true;
                Set(hud, "_ButtonRun", UiButton(go, "_ButtonRun"));
                Set(hud, "_ButtonCancel", UiButton(go, "_ButtonCancel"));
                Set(hud, "_ButtonDive", UiButton(go, "_ButtonDive"));
                GameObject loft = Child(go, "_ButtonAgressive");
                loft.AddComponent<Toggle>();
                Set(hud, "_ButtonAgressive", loft);
                hud._CurrentOverInfo = OverInfo(go, "_CurrentOverInfo");
                hud._CurrentOverInfoP1 = OverInfo(go, "_CurrentOverInfoP1");
                hud._CurrentOverInfoP2 = OverInfo(go, "_CurrentOverInfoP2");
                AddMiniMap(Child(go, "MiniMap"));
            }).GetComponent<UIQuickPlayModeHud>();

            sBatsmanSelection = Engine.BuildAsset("PfUISeasonModeBatsmanSelection", go =>
            {
                go.AddComponent<RectTransform>();
                UIQuickPlayModeBatsmanSelection selection = go.AddComponent<UIQuickPlayModeBatsmanSelection>();
                selection._StartDeActive = true;
                UIBatsmanSelectionTable table = Child(go, "BatsmanSelectionTable").AddComponent<UIBatsmanSelectionTable>();
                table._FirstRow = Row<UIBatsmanSelectionTableRow>(table.gameObject, "BatsmanRow");
            }).GetComponent<UIQuickPlayModeBatsmanSelection>();

            sScoreBoard = Engine.BuildAsset("PfUISeasonModeScoreBoard", go =>
            {
                go.AddComponent<RectTransform>();
                UIQuickPlayModeScoreBoard board = go.AddComponent<UIQuickPlayModeScoreBoard>();
                board._StartDeActive = true;
                foreach (GameObject panel in new[] { board.win, board.lost, board.draw, board.FanfareBtns })
                {
                    panel.SetActive(false);
                }
                UIBattingScoreTable batting = Child(board.summary, "BattingScoreTable").AddComponent<UIBattingScoreTable>();
                batting._FirstRow = Row<UIBattingScoreTableRow>(batting.gameObject, "BattingRow");
                UIBowlingScoreTable bowling = Child(board.summary, "BowlingScoreTable").AddComponent<UIBowlingScoreTable>();
                bowling._FirstRow = Row<UIBowlingScoreTableRow>(bowling.gameObject, "BowlingRow");
            }).GetComponent<UIQuickPlayModeScoreBoard>();
        }

        private static GameObject UiButton(GameObject parent, string name)
        {
            GameObject button = Child(parent, name);
            button.AddComponent<Image>();
            button.AddComponent<Button>();
            return button;
        }

        /// <summary>The current over's panel: six ball slots, each an image with its text.</summary>
        private static UICurrentOverInfo OverInfo(GameObject parent, string name)
        {
            GameObject panel = Child(parent, name);
            for (int i = 0; i < 6; i++)
            {
                GameObject slot = Child(panel, "Ball" + (i + 1));
                slot.AddComponent<Image>();
                Child(slot, "Text").AddComponent<Text>();
            }
            return panel.AddComponent<UICurrentOverInfo>();
        }

        /// <summary>A table's first row (the table copies it for the others), a button.</summary>
        private static T Row<T>(GameObject table, string name) where T : Component
        {
            GameObject row = Child(table, name);
            row.AddComponent<Image>();
            row.AddComponent<Button>();
            return row.AddComponent<T>();
        }

        private static RuntimeAnimatorController sBatsmanController;
        private static RuntimeAnimatorController sFielderController;
        private static CommentaryData sCommentary;

        /// <summary>
        /// The commentary asset: for the game events the commentator hears, the commentary it says (the events of the
        /// same name, and the boundaries, wickets, leaves and first runs by what they are); each line is a clip named
        /// after its commentary event.
        /// </summary>
        private static CommentaryData Commentary()
        {
            CommentaryData data = ScriptableObject.CreateInstance<CommentaryData>();
            data.name = "CommentaryData";
            Dictionary<GamePlayEventBroadcasting.Event, CommentaryData.COMMENTARY_EVENT> lines = new Dictionary<GamePlayEventBroadcasting.Event, CommentaryData.COMMENTARY_EVENT>
            {
                { GamePlayEventBroadcasting.Event.RUN_FOUR, CommentaryData.COMMENTARY_EVENT.BOUNDARY_FOUR },
                { GamePlayEventBroadcasting.Event.RUN_FOUR_OVERINFIELD, CommentaryData.COMMENTARY_EVENT.BOUNDARY_FOUR_OVERINFIELD },
                { GamePlayEventBroadcasting.Event.RUN_SIX, CommentaryData.COMMENTARY_EVENT.BOUNDARY_SIX },
                { GamePlayEventBroadcasting.Event.CATCH_OUT, CommentaryData.COMMENTARY_EVENT.OUT_CATCH },
                { GamePlayEventBroadcasting.Event.BOWLED_OUT, CommentaryData.COMMENTARY_EVENT.OUT_BOWLED },
                { GamePlayEventBroadcasting.Event.RUN_OUT, CommentaryData.COMMENTARY_EVENT.OUT_RUN },
                { GamePlayEventBroadcasting.Event.EDGED_OUT, CommentaryData.COMMENTARY_EVENT.OUT_EDGED },
                { GamePlayEventBroadcasting.Event.LEFT_ALONE, CommentaryData.COMMENTARY_EVENT.BATSMAN_LEFT_ALONE },
                { GamePlayEventBroadcasting.Event.POST_DOT_BALL, CommentaryData.COMMENTARY_EVENT.DOT_BALL },
                { GamePlayEventBroadcasting.Event.SHOT_DEFENSE, CommentaryData.COMMENTARY_EVENT.DEFENSE_SHOT },
                { GamePlayEventBroadcasting.Event.CATCH_TRIGGERED, CommentaryData.COMMENTARY_EVENT.OUT_CATCH_TRIGGERED },
                { GamePlayEventBroadcasting.Event.GOOD_FIELDING, CommentaryData.COMMENTARY_EVENT.FIELDING_GOOD },
                { GamePlayEventBroadcasting.Event.RUN_FIRST_SINGLE, CommentaryData.COMMENTARY_EVENT.FIRST_RUN_SINGLE },
                { GamePlayEventBroadcasting.Event.RUN_FIRST_FOUR, CommentaryData.COMMENTARY_EVENT.FIRST_RUN_FOUR },
                { GamePlayEventBroadcasting.Event.RUN_FIRST_SIX, CommentaryData.COMMENTARY_EVENT.FIRST_RUN_SIX },
                { GamePlayEventBroadcasting.Event.THIRD_UMPIRE_STATE, CommentaryData.COMMENTARY_EVENT.THIRD_UMPIRE_CALL },
            };
            foreach (GamePlayEventBroadcasting.Event gameEvent in Enum.GetValues(typeof(GamePlayEventBroadcasting.Event)))
            {
                CommentaryData.COMMENTARY_EVENT sameName;
                if (!lines.ContainsKey(gameEvent) && Enum.TryParse(gameEvent.ToString(), out sameName))
                {
                    lines[gameEvent] = sameName;
                }
            }
            // A four and a six also have the lines their handlers choose between (the handlers, which keep the four and
            // six achievement counters, hear only an event with more than one line).
            List<KeyValuePair<GamePlayEventBroadcasting.Event, CommentaryData.COMMENTARY_EVENT>> all = lines.ToList();
            foreach (string four in new[] { "CHARGE_FOUR", "CHEEKY_SHOT", "BOWLER_DEATH_BOWLING", "LAST_BALL_BOUNDARY_WIN", "LAST_BALL_BOUNDARY_LOSS" })
            {
                all.Add(new KeyValuePair<GamePlayEventBroadcasting.Event, CommentaryData.COMMENTARY_EVENT>(GamePlayEventBroadcasting.Event.RUN_FOUR, Enum.Parse<CommentaryData.COMMENTARY_EVENT>(four)));
            }
            foreach (string six in new[] { "CHARGE_SIX", "SIXES_TWO", "SIXES_THREE", "SIXES_FOUR", "SIXES_FIVE", "SIXES_SIX", "BOWLER_DEATH_BOWLING", "LAST_BALL_BOUNDARY_WIN", "LAST_BALL_BOUNDARY_LOSS" })
            {
                all.Add(new KeyValuePair<GamePlayEventBroadcasting.Event, CommentaryData.COMMENTARY_EVENT>(GamePlayEventBroadcasting.Event.RUN_SIX, Enum.Parse<CommentaryData.COMMENTARY_EVENT>(six)));
            }
            List<CommentaryData.Commentary> list = new List<CommentaryData.Commentary>();
            foreach (KeyValuePair<GamePlayEventBroadcasting.Event, CommentaryData.COMMENTARY_EVENT> line in all)
            {
                CommentaryData.Commentary commentary = new CommentaryData.Commentary();
                commentary._Event = line.Key;
                commentary._Commentary = line.Value;
                commentary._Clips = new[] { new AudioClip { name = line.Value.ToString() } };
                commentary._Volume = 1f;
                list.Add(commentary);
            }
            data._CommentaryList = list.ToArray();
            return data;
        }

        /// <summary>The GamePlayParams asset (shot data, field presets) and the characters' prefabs.</summary>
        private static void BuildMatchAssets()
        {
            // The batsman's animator controller: AnimId i starts the shot CoreBattingScript names at i (its table and
            // the controller's transitions go together).
            sBatsmanController = new RuntimeAnimatorController { name = "BatsmanController" };
            string[] shots = Engine.BuildAsset("ShotNames", go => go.AddComponent<CoreBattingScript>())
                .GetComponent<CoreBattingScript>().currAnimationName;
            for (int i = 0; i < shots.Length; i++)
            {
                sBatsmanController.AddTransition("AnimId", i, shots[i]);
            }

            // The fielders' (and bowlers') controller: the off-spinners' run-up clips last 5 s, so the release comes 3.3 s
            // after the run starts at a tenth of the clip (the tutorial shows its mini map 3 s into that run-up).
            sFielderController = new RuntimeAnimatorController { name = "FielderController" };
            foreach (string runUp in new[] { "r_offspin_bowler_01", "r_offspin_bowler_02", "l_offspin_bowler_01", "l_offspin_bowler_02" })
            {
                sFielderController.SetLength(runUp, 5f);
            }

            sCommentary = Commentary();
            sGamePlayParams = ScriptableObject.CreateInstance<GamePlayParams>();
            sGamePlayParams.name = "GamePlayData";
            sGamePlayParams._TelreliaShotData = ScriptableObject.CreateInstance<ShotSelectionData>();
            sGamePlayParams._OtherShotData = ScriptableObject.CreateInstance<ShotSelectionData>();
            sGamePlayParams._FieldPresets = FieldPresets();
            sGamePlayParams._LegendaryFieldPresets = FieldPresets();

            // The batsmen carry a helmet too (an event match's striker takes it off; a left-handed hero is one of them).
            sBatsman = Character("pfBatsman", CharacterVariation.CharacterType.BATSMAN, typeof(HeroCricketerCharacter));
            sHero = Character("pfTelreliaBatsman_35", CharacterVariation.CharacterType.BATSMAN, typeof(HeroCricketerCharacter));
            sFielder = Character("pfFielder", CharacterVariation.CharacterType.FIELDER_BOWLER, typeof(CricketCharacter));
            sKeeper = Character("pfWicketKeeper", CharacterVariation.CharacterType.WICKET_KEEPER, typeof(CricketCharacter));
            BuildCostumes();
            BuildQuickPlayHudPrefabs();
        }

        /// <summary>
        /// A character prefab: the model's parts CricketCharacter and CharacterVariation dress, the Animator, and the bones
        /// the game finds by name (GetBatsmanBoneObj, GetFielderHandBone, CharacterLoader's shadow), placed on the body.
        /// </summary>
        private static CricketCharacter Character(string name, CharacterVariation.CharacterType type, Type characterType)
        {
            CricketCharacter character = null;
            Engine.BuildAsset(name, go =>
            {
                go.AddComponent<Animator>();
                // The keeper's and the hero's bones are under their model (CharacterLoader's night shadow finds them there).
                GameObject body = type == CharacterVariation.CharacterType.WICKET_KEEPER ? Child(go, "ss_WKepper_508")
                    : name == "pfTelreliaBatsman_35" ? Child(go, "ss_telreliaBatsman_35") : go;
                GameObject mainRoot = Child(body, "MainRoot");
                mainRoot.transform.localPosition = new Vector3(0f, 1f, 0f);
                GameObject rootBone = Child(mainRoot, "Root_J");
                Child(rootBone, "Spine_J").transform.localPosition = new Vector3(0f, 0.3f, 0f);
                GameObject head = Child(go, "HeadRoot");
                head.transform.localPosition = new Vector3(0f, 1.7f, 0f);

                character = (CricketCharacter)go.AddComponent(characterType);
                Set(character, "_CharacterType", type);
                Set(character, "_Torso_MeshGO", Mesh(go, "Torso"));
                Set(character, "_Skin_MeshGO", Mesh(go, "Skin"));
                Set(character, "_headRoot", head);
                Set(character, "_headMesh", Mesh(head, "Head"));
                Set(character, "_Bat", Mesh(go, "BatMesh"));
                if (character is HeroCricketerCharacter)
                {
                    object helmet = new HeroCricketerCharacter.HelmentDetail();
                    Set(helmet, "_HeadWithHelmetGO", Mesh(head, "HeadWithHelmet"));
                    Set(character, "_HelmetDetail", helmet);
                }

                if (type == CharacterVariation.CharacterType.BATSMAN)
                {
                    go.GetComponent<Animator>().runtimeAnimatorController = sBatsmanController;
                    go.AddComponent<IKControl>();
                    go.AddComponent<GetBatsmanBoneObj>();
                    BuildBatsmanBones(go);
                }
                else
                {
                    go.AddComponent<GetFielderHandBone>();
                    go.GetComponent<Animator>().runtimeAnimatorController = sFielderController;
                    if (type == CharacterVariation.CharacterType.WICKET_KEEPER)
                    {
                        go.AddComponent<IKControlWK>();
                    }
                    else
                    {
                        go.AddComponent<IKControlFielder>();
                    }
                    BuildFielderBones(go);
                }
            });
            return character;
        }

        /// <summary>A mini map of the 170 m ground on a 170-unit panel, with its fielder icon prefab.</summary>
        private static void AddMiniMap(GameObject go)
        {
            MiniMap map = go.AddComponent<MiniMap>();
            map._GroundHeight = map._GroundWidth = 170f;
            map._MiniMapHeight = map._MiniMapWidth = 170f;
            Set(map, "_PfMinimapIcon", Engine.BuildAsset("PfMinimapIcon", icon =>
            {
                icon.AddComponent<RectTransform>();
                icon.AddComponent<Image>();
                icon.AddComponent<MiniMapIcon>();
            }));
        }

        private static GameObject Mesh(GameObject parent, string name)
        {
            GameObject mesh = Child(parent, name);
            mesh.AddComponent<SkinnedMeshRenderer>();
            return mesh;
        }

        /// <summary>
        /// The batsman's hands and bat (SetMirror puts the bat in the right hand, or in the mirror parent for a
        /// left-hander): the bat's trigger (batCollisionScript), its points and zones (BatGrid), and the pads' trigger.
        /// </summary>
        private static void BuildBatsmanBones(GameObject go)
        {
            // The hands hold the bat upright: each bat parent is turned back by the bat's own pose (GetBatsmanBoneObj's
            // default rotation, which SetMirror gives the bat), so the bat stands in the batsman's axes.
            Quaternion upright = Quaternion.Inverse(Quaternion.Euler(-153.164f, 23.965f, -0.69f));
            GameObject rightHand = Hand(go, "RHand_J", new Vector3(0.25f, 1.0f, 0.3f), upright);
            Hand(go, "LHand_J", new Vector3(0.15f, 1.0f, 0.3f), upright);
            Hand(go, "MirrorParentBat", new Vector3(-0.25f, 1.0f, 0.3f), upright);
            Hand(go, "nonStrikerBat", new Vector3(0.25f, 0.9f, 0f), upright);

            // The bat's reach: the shot's swing (its animation) sweeps the bat through the space in front of the
            // batsman, from the ground to above his head and about an arm and a bat either side, where the game's
            // deliveries (BallDataRighty/Lefty) pass him. Bat contact is the ball entering it while a shot plays.
            GameObject bat = Child(rightHand, "bat_J");
            bat.transform.localPosition = new Vector3(-0.0983f, -0.0418f, 0.0184f);
            bat.transform.localEulerAngles = new Vector3(-153.164f, 23.965f, -0.69f);
            BoxCollider batCollider = bat.AddComponent<BoxCollider>();
            batCollider.isTrigger = true;
            batCollider.center = new Vector3(-0.1f, 0f, 0.3f);
            batCollider.size = new Vector3(3.4f, 2.2f, 0.6f);
            bat.AddComponent<batCollisionScript>();

            // The blade, raised in the shot from the handle above the hands down to the toe: its points (the one nearest the ball names the
            // part of the bat that met it; the edges sit at its sides, behind the face) and BatGrid's zones
            // along it, top (the handle) to bottom (the toe), left and right edge (the zones' frame stands the blade).
            GameObject points = Child(bat, "batballref");
            string[] names = { "top", "middle", "bottom", "leftedge", "rightedge" };
            Vector3[] places =
            {
                new Vector3(0f, 0.45f, 0.3f), new Vector3(0f, 0f, 0.3f), new Vector3(0f, -0.45f, 0.3f),
                new Vector3(0.048f, 0f, 0f), new Vector3(-0.048f, 0f, 0f)
            };
            for (int i = 0; i < names.Length; i++)
            {
                Child(points, names[i]).transform.localPosition = places[i];
            }
            GameObject zones = Child(points, "GridParent");
            zones.transform.localPosition = new Vector3(0f, 0.5f, 0.3f);
            zones.transform.localRotation = Quaternion.LookRotation(Vector3.down, Vector3.right);
            BatGrid grid = points.AddComponent<BatGrid>();
            BoxCollider full = Zone(zones, "Full");
            full.center = new Vector3(0f, 0f, 0.5f);
            full.size = new Vector3(0.7f, 0.12f, 1f);
            Set(grid, "_Full", full);
            Set(grid, "_BatFittingCollider", full);
            Set(grid, "_Top", Zone(zones, "Top"));
            Set(grid, "_Middle", Zone(zones, "Middle"));
            Set(grid, "_Bottom", Zone(zones, "Bottom"));
            Set(grid, "_Left", Zone(zones, "Left"));
            Set(grid, "_Right", Zone(zones, "Right"));

            GameObject pads = Child(go, "Pads");
            pads.tag = "batsmanpad";
            BoxCollider padCollider = pads.AddComponent<BoxCollider>();
            padCollider.isTrigger = true;
            padCollider.center = new Vector3(0f, 0.35f, 0.1f);
            padCollider.size = new Vector3(0.5f, 0.7f, 0.3f);
        }

        private static GameObject Hand(GameObject go, string name, Vector3 position, Quaternion rotation)
        {
            GameObject hand = Child(go, name);
            hand.transform.localPosition = position;
            hand.transform.localRotation = rotation;
            return hand;
        }

        /// <summary>A bat zone box: only measured against (BatGrid's raycasts), never touched by the ball.</summary>
        private static BoxCollider Zone(GameObject parent, string name)
        {
            BoxCollider zone = Child(parent, name).AddComponent<BoxCollider>();
            zone.isTrigger = true;
            zone.enabled = false;
            return zone;
        }

        /// <summary>Where a fielder holds the ball (each hand) and where it is at the end of each catch and fielding move.</summary>
        private static void BuildFielderBones(GameObject go)
        {
            Child(go, "RightHandBallPos").transform.localPosition = new Vector3(0.3f, 1.2f, 0.3f);
            Child(go, "LeftHandBallPos").transform.localPosition = new Vector3(-0.3f, 1.2f, 0.3f);
            string[] high =
            {
                "Sphere_high_catch", "Sphere_high_jump_catch", "on_boundry_sphere", "shoulder_catch_sphere", "whileRunning_catch_sphere",
                "wk_highcatch", "wk_highcatch_l"
            };
            string[] low =
            {
                "Sphere_dive_forward_catch", "Sphere_r_side_catch", "dive_backward_sphere", "l_dive_sphere", "lower_catch_sphere",
                "overarmfieldingsphere", "underarmfieldingsphere", "slidefieldingsphere", "chasebackfieldingsphere", "touchknee2",
                "underarmflick01", "touchknee2left", "underarmflick01left", "r_dislodge", "l_dislodge", "wk_lowcatch", "wk_r_side_catch",
                "wk_l_side_catch", "wk_l_wideball", "wk_r_wideball", "wk_l_moving_laterally", "wk_r_moving_laterally", "wk_standandstumping"
            };
            foreach (string point in high)
            {
                Child(go, point).transform.localPosition = new Vector3(0f, 2f, 0.4f);
            }
            foreach (string point in low)
            {
                Child(go, point).transform.localPosition = new Vector3(0f, 0.5f, 0.6f);
            }
        }

        /// <summary>The field presets (FieldPresetData): one ring field of nine places for every bowler type, mirrored for a left-hander.</summary>
        private static FieldPresetData FieldPresets()
        {
            FieldPresetData presets = ScriptableObject.CreateInstance<FieldPresetData>();
            List<FieldPresetData.Preset> list = new List<FieldPresetData.Preset>();
            foreach (FieldPresetData.BowlerType bowler in Enum.GetValues(typeof(FieldPresetData.BowlerType)))
            {
                foreach (FieldPresetData.Hand hand in Enum.GetValues(typeof(FieldPresetData.Hand)))
                {
                    FieldPresetData.Preset preset = new FieldPresetData.Preset();
                    preset._Name = bowler + "_" + hand;
                    preset._BowlerType = bowler;
                    preset._BatsmanHand = hand;
                    int side = hand == FieldPresetData.Hand.RIGHT ? 1 : -1;
                    preset._Values = new[]
                    {
                        string.Join(",", new[] { 4 * side, -24, 12 * side, -18, 25 * side, -12, 25 * side, 5, 10 * side, 20, -10 * side, 20, -25 * side, 2, -25 * side, -12, -20 * side, -50 })
                    };
                    list.Add(preset);
                }
            }
            presets._PresetList = list.ToArray();
            return presets;
        }
    }
}
