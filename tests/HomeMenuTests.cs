// The Home menu: tabs and back, quit, settings, profile and display name, texts from the term files, the server-error retry,
// the debug console, the force-update popup, and the loading tip and fade of a scene switch.
using System.IO;
using System.Linq;
using ss;
using UnityEngine;
using Player;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class HomeMenuTests : GameTestBase
    {
        [Fact]
        public void TabsOpenTheLegendTimelineAndHomeAgainEscapeAsksToQuitAndYesEndsTheGame()
        {
            BootToHome();
            // Reaching Home has already fetched the legend mode's files.
            Assert.True(FileManager.Instance.GetDownloadStatus(CMSUtility.FileDownloadCheckPoint.eLegendaryModeCheckPoint));

            Assert.Contains("[_ButtonText] Set - 01", Type("press BtnLegend", "wait 1", "screen"));
            Assert.Contains("[_TextTitle] Quit Game", Type("key Escape", "screen"));
            // The second Escape closes the quit dialog and stays on the legend tab.
            string back = Type("key Escape", "wait 1", "screen");
            Assert.DoesNotContain("Quit Game", back);
            Assert.Contains("Set - 01", back);

            string home = Type("press BtnHome", "wait 1", "screen");
            Assert.Contains("[_TextQuickplayTitle] Quick Play", home);
            Assert.DoesNotContain("Set - 01", home);
            // From Home, Escape again asks to quit.
            Assert.Contains("[_TextBody] Do you want to quit the game?", Type("key Escape", "wait 1", "screen"));
            Assert.DoesNotContain("Quit Game", Type("press btn_no", "wait 1", "screen"));
            Type("key Escape", "press btn_yes");
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void SettingsChangeVolumesVibrationAndTipsKeptAfterARestartAndOpenCreditsAndHelp()
        {
            BootToHome();
            // The match camera view, as a match HUD saves it.
            PlayerPrefsPlus.SetBool("KEY_CAMERA_VIEW", false);
            Type("press _BtnSetting", "wait 1", "set _SliderMusicVolume 0.4", "set SoundToggle true", "press _ButtonVibratiOff",
                "set tipsToggle true");
            Assert.Contains("Thanks for playing!", Type("press BtnCredits", "wait 1", "screen"));
            Assert.Contains("[_TextTitle] Help", Type("press btn_ok", "wait 1", "press BtnHelp", "wait 1", "screen"));
            Assert.DoesNotContain("[_TextTitle] Settings", Type("press btn_ok", "wait 1", "press BtnClose", "wait 1", "screen"));

            Restart();
            BootToHome();
            Assert.Equal(0.4f, SoundManager.Instance.pMusicVolume);
            // The effects volume reads 0 after SoundToggle was set to true above.
            Assert.Equal(0f, SoundManager.Instance.pSoundVolume);
            // _ButtonVibratiOff was pressed before the restart.
            Assert.False(VibrationSetting.Instance.isVibrationOn);
            // The settings leave the match camera view as it was.
            Assert.False(PlayerPrefsPlus.GetBool("KEY_CAMERA_VIEW"));
            Assert.True(PlayerPrefsPlus.GetBool("KEY_TIPS_TOGGLE"));
        }

        [Fact]
        public void ADisplayNameIsRefusedWhenEmptyOrBannedAndTheAcceptedOneShowsInTheProfileWithTheLastThreeRuns()
        {
            BootToHome();
            Type("press BtnDisplayName", "wait 1");
            // Opening the popup names no one.
            Assert.False(ProfileManager.Instance.pUserData.pIsUserName);
            // The empty name sits between the label and "is", hence the two spaces.
            Assert.Contains("[errorText]  is not a valid name, Invalid character or length!!", Type("set _DisplayNameInput", "screen"));
            // A banned word is refused even within an otherwise valid name.
            Assert.Contains("[errorText] idiot99 is not a valid name !!", Type("set _DisplayNameInput idiot99", "screen"));
            Type("set _DisplayNameInput Ravi", "press BtnClose", "wait 1");
            // As a legend match ends (UiGame).
            ProfileManager.Instance.SetCurrGameMode(GameMode.LEGEND);
            // Four matches; the profile keeps the last three, so 10 drops out and 20, 30, 40
            // remain.
            foreach (int runs in new[] { 10, 20, 30, 40 })
            {
                ProfileManager.Instance.UpdateLegendaryModeProgression(0, 0, false, 0, 0, 0, 0, 0, runs, 5, 5);
            }
            // 120 XP passes level 1's 100 and leaves 20 on level 2.
            ProfileManager.Instance.AddXpLocally(120);

            Restart();
            BootToHome();
            string profile = Type("press BtnProfile", "wait 1", "screen");
            Assert.Contains("[_TextPlayerName] Ravi", profile);
            Assert.Contains("[_TextPlayerId] (UID: " + SystemInfo.deviceUniqueIdentifier + ")", profile);
            Assert.Contains("[TextMatchRuns0] 20", profile);
            Assert.Contains("[TextMatchRuns2] 40", profile);
            // The level bar's XP, as the top bar shows it: 20 of level 2's 150.
            Assert.Contains("[_TextLevelXp] 20", profile);
            Assert.Contains("[_TextLevelXpReq] /150", profile);
            Assert.Contains("[_TextXP] 20/150", profile);
            // 150 - 20 = 130.
            Assert.Contains("[_TextNextLevelXP] Next level in 130 XP", profile);
            Assert.True(ProfileManager.Instance.pUserData.pIsUserName);
        }

        [Fact]
        public void EveryMenuTextComesFromTheTermFilesInTheCurrentLanguage()
        {
            BootToHome();
            string screens = Type("screen", "press _BtnSetting", "wait 1", "screen", "press BtnClose", "wait 1",
                "press BtnProfile", "wait 1", "screen", "press BtnClose", "wait 1", "key Escape", "screen");
            Assert.Equal("English", I2.Loc.LocalizationManager.CurrentLanguage);
            // No raw key is left on any screen, so every text was found in the term files.
            Assert.DoesNotContain("KEY_", screens);
            foreach (string text in new[] { "[TextPremierLeague] Season", "[_TextTitle] Settings", "[_TextSound] Sound Effects",
                "[_TextTitle] Profile", "[_LCarreerState] Career Stats", "[Text] Yes" })
            {
                Assert.Contains(text, screens);
            }
        }

        [Fact]
        public void WithTheServerStoppedTheServerErrorShowsAndRetryOnceItIsBackReturnsHome()
        {
            BootToHome();
            // The console's server commands need this server and its content folder.
            Commands.Server = Server;
            Commands.ContentRoot = Server.ContentRoot;
            string offline = Type("server stop", "wait 1", "screen");
            Assert.Contains("[_TextTitle] Server Error", offline);
            Assert.Contains("[Text] Retry", offline);

            Type("server start", "press btn_yes");
            // Retry passes through Startup before Home; the second wait also needs LoadingScene
            // unloaded.
            Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Startup", 5f));
            Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Home"
                && !SceneManager.GetSceneByName("LoadingScene").IsValid(), 60f));
            string home = Type("wait 1", "screen");
            Assert.Contains("Quick Play", home);
            Assert.DoesNotContain("Server Error", home);
        }

        [Fact]
        public void TheDebugConsoleRunsItsCommands()
        {
            BootToHome();
            int heard = -1;
            QualitySettingHandler.OnQualityUpdated += level => heard = level;
            // q 4 sets quality level 4, shadow 1 gives soft shadows, and log 0 turns the logger
            // off until log 1.
            Type("click CommandConsole.OnShow", "set ConsoleInput help", "set ConsoleInput q 4", "set ConsoleInput shadow 1",
                "set ConsoleInput log 0");
            Assert.False(Debug.unityLogger.logEnabled);
            string screen = Type("set ConsoleInput log 1", "set ConsoleInput fps 1", "wait 1", "screen");
            Assert.Contains("power 0.0 to 1.0", screen);
            Assert.Contains("[_FpsText] FPS : ", screen);
            Assert.Equal(4, heard);
            Assert.Equal(LightShadows.Soft, Object.FindObjectOfType<Light>().shadows);
            Assert.DoesNotContain("FPS", Type("set ConsoleInput fps 0", "screen"));
        }

        [Fact]
        public void AnIndexVersionAboveTheGamesShowsTheForceUpdatePopupWhoseButtonOpensTheStoreOnce()
        {
            // The content is copied to a writable folder so versions.json can be raised without
            // touching the repository.
            string cms = Path.Combine(DataPath, "server-cms");
            foreach (string file in Directory.GetFiles(Path.Combine(Program.FindRepoRoot(), "cms")))
            {
                Directory.CreateDirectory(cms);
                File.Copy(file, Path.Combine(cms, Path.GetFileName(file)));
            }
            // A version above the game's own triggers the force-update popup.
            File.WriteAllText(Path.Combine(cms, "versions.json"), "{\"Version\": 6.0}");
            Server = new GameServer.GameServerStandIn();
            Server.Start(cms, 0);
            Resources.Root = Path.Combine(Program.FindRepoRoot(), "src", "Resources");
            Scenes.Register(Server.BaseUrl);
            // The game boots from its first scene against this server rather than through
            // BootToHome.
            Engine.LoadSceneNow(Scenes.First, LoadSceneMode.Single);
            Assert.True(RunUntil(() => Type("screen").Contains("[Text] UPDATE NOW"), 20f));

            TextWriter console = System.Console.Out;
            StringWriter log = new StringWriter();
            // OpenURL calls are counted from the console output; it is restored in finally so
            // later output is not lost.
            System.Console.SetOut(log);
            try
            {
                Type("press btn_ok");
            }
            finally
            {
                System.Console.SetOut(console);
            }
            // Exactly one line, so the store opens once per press.
            Assert.Single(log.ToString().Split('\n'), line => line.Contains("OpenURL: https://play.google.com/store"));
            Assert.Equal("Bootstrapper", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void ASceneSwitchFadesShowsALoadingTipAndClosesTheOpenDialogs()
        {
            BootToHome();
            // Settings, Credits and Profile are left open for the switch to close.
            Type("press _BtnSetting", "wait 1", "press BtnCredits", "wait 1", "press BtnProfile", "wait 1");
            Image fade = Object.FindObjectOfType<SceneTransitionHandler>().GetComponent<Image>();

            MainContoller.pInstance._ShowLoadingTips = true;
            MainContoller.pInstance.SwitchScene("Home");
            // The fade starts at once, before the scene changes.
            Assert.True(fade.enabled);
            Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "LoadingScene", 5f));
            // Exactly one tip line; the text begins two characters after the "]" of its label.
            string tip = Type("screen").Split('\n').Single(line => line.Contains("[_LoadingTips]"));
            Assert.Contains(tip.Substring(tip.IndexOf(']') + 2).Trim(), File.ReadAllText(Path.Combine(Program.FindRepoRoot(), "cms", "LoadingTips.txt")));

            Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Home"
                && !SceneManager.GetSceneByName("LoadingScene").IsValid(), 30f));
            string home = Type("wait 1", "screen");
            // The fade is off and every dialog opened before the switch is gone.
            Assert.False(fade.enabled);
            Assert.DoesNotContain("Settings", home);
            Assert.DoesNotContain("Credits", home);
            Assert.DoesNotContain("Profile", home);
        }
    }
}
