// The smaller services from the start: permissions, the headset, stadium ads, REST, the server-time timer, the set reward's
// notification, achievements' sign-in, sounds, a match's four (kits, effect, crowd, counter) and the game's own test scripts.
using System;
using System.IO;
using System.Linq;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using Player;
using ss;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.XR;
using Unity.Notifications.Android;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Disposable so that the log handler is detached and later tests do not write into this
    /// buffer.
    /// </summary>
    public class ServicesTests : GameTestBase, IDisposable
    {
        private readonly StringBuilder mLog = new StringBuilder();

        public ServicesTests()
        {
            // Attached in the constructor so the boot's messages are captured too.
            Debug.Logged += OnLogged;
        }

        private void OnLogged(LogType type, string text)
        {
            mLog.AppendLine(text);
        }

        void IDisposable.Dispose()
        {
            // Detached before the base teardown, so nothing logged during it lands here.
            Debug.Logged -= OnLogged;
            Dispose();
        }

        private int Count(string text)
        {
            string log = mLog.ToString();
            int count = 0;
            // The search restarts one character after each match, so overlapping hits count: "aa"
            // in "aaa" counts 2. Ordinal means exact characters, with no culture rules.
            for (int at = log.IndexOf(text, StringComparison.Ordinal); at >= 0; at = log.IndexOf(text, at + 1, StringComparison.Ordinal))
            {
                count++;
            }
            return count;
        }

        [Fact]
        public void TheFirstStartShowsThePermissionNoticeAndAsksStorageAudioLocationOnce()
        {
            BootToHome();

            Assert.Equal(1, Count("Stack size = PfPermissionPopup(Clone) 1"));
            Assert.Equal(1, Count("WRITE_EXTERNAL_STORAGE is permitted NOW!!"));
            // Each boot logs fine location twice and storage once. The counts pin both.
            Assert.Equal(2, Count("ACCESS_FINE_LOCATION is permitted NOW!!"));
            Assert.True(UniAndroidPermission.IsPermitted(AndroidPermission.ACCESS_FINE_LOCATION));

            Restart();
            // Cleared so that only the second boot is counted. The notice must not show again once
            // it has been answered.
            mLog.Clear();
            BootToHome();
            Assert.Equal(0, Count("PfPermissionPopup"));
        }

        [Fact]
        public void OkOnTheNoticeRunsTheChainAndDeniedPermissionsStillLoadHome()
        {
            // Every permission request is denied.
            UniAndroidPermission.GrantOnRequest = false;
            PlayerPrefsPlus.SetInt("KEY_LEGENDARY_FTUE_COMPLETE", 1);
            // The boot is driven by hand instead of BootToHome, so the test can stop at the
            // notice.
            Scenes.Register(StartServer());
            Engine.LoadSceneNow(Scenes.First, LoadSceneMode.Single);
            Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType<PermissionPopup>() != null, 60f));
            Assert.Contains("Allow to continue.", Type("wait 0.5", "screen"));
            // The notice appears with its sound, played by SoundManager's pool.
            Assert.Contains("INFO_APPEAR", SoundManager.Instance.GetComponents<AudioSource>().Select(a => a.clip == null ? "" : a.clip.name));

            Type("click PermissionPopup.ButtonClick 1", "wait 8");

            Assert.Equal("Home", SceneManager.GetActiveScene().name);
            Assert.Equal(1, Count("OnSceneLoaded: </color>Home"));
            Assert.Equal(1, Count("WRITE_EXTERNAL_STORAGE id NOT permitted..."));
            Assert.Equal(2, Count("ACCESS_FINE_LOCATION id NOT permitted..."));
            // The notice is recorded as answered even when every permission was denied.
            Assert.True(PlayerPrefsPlus.GetBool("KEY_PERMISSION"));
        }

        [Fact]
        public void TheConvertButtonAtHomeLoadsDaydreamOnce()
        {
            BootToHome();
            VRManager vr = VRManager.pVRManagerInstance;
            Assert.True(vr.canvas.activeInHierarchy && vr.vrConvertText.enabled);

            vr.vrConvertText.onClick.Invoke();
            Type("wait 0.5");
            Assert.True(XRSettings.enabled);
            Assert.Equal("Daydream", XRSettings.loadedDeviceName);
            Assert.False(vr.canvas.activeSelf);

            // After the convert, a further LoadVR still leaves a single enable in the log and the
            // canvas hidden.
            Type("click VRManager.LoadVR");
            Assert.Equal(1, Count("VRSettings.enabled::::True"));
            Assert.False(vr.canvas.activeSelf);
        }

        [Fact]
        public void StadiumBoardsShowTheServersAdImagesOrTheDefaultWhenTheServerIsGone()
        {
            BootToHome();
            StaticGameData.Instance.FetchBallphysicsRelatedData();
            // The fetch must finish before a stadium loads.
            Assert.True(RunUntil(() => StaticGameData.Instance.FetchBallphysicsDataSuccess(), 10f));

            SceneManager.LoadSceneAsync("EdenGardens", LoadSceneMode.Additive);
            Type("wait 3");
            Assert.Equal("ad_board_1.png", Board("AD_BOARD_1").name);
            Assert.Equal("ad_board_2.png", Board("AD_BOARD_2").name);
            // Downloaded board images are cached under CMS.
            Assert.True(File.Exists(Path.Combine(DataPath, "CMS", "ad_board_2.png")));

            SceneManager.UnloadSceneAsync("EdenGardens");
            // Board 1's cache is removed and the server stopped. Board 1 must fall back to its
            // default, while board 2 still comes from the cache.
            File.Delete(Path.Combine(DataPath, "CMS", "ad_board_1.png"));
            Server.Dispose();
            SceneManager.LoadSceneAsync("Lords_Stadium", LoadSceneMode.Additive);
            Type("wait 3");
            Assert.Same(GameObject.Find("AD_BOARD_1").GetComponent<AdTextureLoader>()._DefaultTexture, Board("AD_BOARD_1"));
            Assert.Equal("ad_board_2.png", Board("AD_BOARD_2").name);
        }

        [Fact]
        public void TheStadiumCrowdCheersOnASixUntilTheNextDelivery()
        {
            BootToHome();
            SceneManager.LoadSceneAsync("Wankhede_stadium", LoadSceneMode.Additive);
            Type("wait 1");
            CrowdAnimManager crowd = UnityEngine.Object.FindObjectOfType<CrowdAnimManager>();
            // The textures must differ, or the sprite checks below would pass with no swap.
            Assert.NotSame(crowd._NormalCrowdTexture, crowd._Forrun_Sixrun_CrowdTexture);
            // What the match's event broadcast hands the crowd (the broadcast itself needs the match).
            crowd.GamePlayEventReceiver(GamePlayEventBroadcasting.Event.RUN_SIX);
            Assert.All(crowd.GetComponentsInChildren<SpriteRenderer>(), s => Assert.Same(crowd._Forrun_Sixrun_CrowdTexture, s.sprite));
            // The next delivery's ready event puts the normal crowd back.
            crowd.GamePlayEventReceiver(GamePlayEventBroadcasting.Event.BOWLER_READYTO_BOWL);
            Assert.All(crowd.GetComponentsInChildren<SpriteRenderer>(), s => Assert.Same(crowd._NormalCrowdTexture, s.sprite));
        }

        [Fact]
        public void AFourInAQuickMatchHasTheBakedKitsTheFourEffectTheCheeringCrowdAndCountsOnTheSavedFours()
        {
            BootToHome();
            // Preset to 7, so the four should leave 8 saved after the restart.
            PlayerPrefsPlus.SetInt("KEY_ACHIEVEMENT_FOUR", 7);
            // Seed 4 with this shot timing gives a four.
            UnityEngine.Random.InitState(4);
            Type("press controller", "press BtnQuickPlay", "wait 1", "press OppTeamNext", "press BtnNext");
            Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType<UIBatsmanSelectionTableRow>() != null, 60f));
            Type("wait 1", "click UIQuickPlayModeBatsmanSelection.OnContinue", "wait 3", "click UIQuickPlayModeHud.OnBowl");
            // The perfect shot of QuickPlayTests: the stick up a quarter of a second before the ball reaches the bat.
            Transform ball = GameObject.Find("ballPhysicsObj").transform;
            CoreBowlingScript bowling = UnityEngine.Object.FindObjectOfType<CoreBowlingScript>();
            Assert.True(RunUntil(() => ball.position.z < -8.5f + 0.25f * bowling.getThrowBallParams(bowling.pCurrBallType).Magnitude, 10f));
            Type("axis Vertical 1", "wait 0.1", "axis Vertical 0");
            CrowdAnimManager crowd = UnityEngine.Object.FindObjectOfType<CrowdAnimManager>();
            Assert.True(RunUntil(() => crowd.GetComponentsInChildren<SpriteRenderer>().All(s => s.sprite == crowd._Forrun_Sixrun_CrowdTexture), 8f));

            // Kits are baked to disk, named by team and character type.
            Assert.True(File.Exists(Path.Combine(DataPath, "TeamCostume", "ss_costume_Jersey_INDTEAM_IND_JERSEY_BATSMAN.jpg")));
            Assert.True(File.Exists(Path.Combine(DataPath, "TeamCostume", "ss_costume_Jersey_ENGTEAM_ENG_JERSEY_FIELDER_BOWLER.jpg")));
            Assert.Equal(VFXManager.VFX_E.Four, UnityEngine.Object.FindObjectOfType<VFXHandler>().trigger);
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<AudioSource>(), s => s.clip != null && s.clip.name == "CROWD_CHEER_FOUR");
            Restart();
            BootToHome();
            // 7 plus the one four makes 8, and it survives the restart.
            Assert.Equal(8, ProfileManager.Instance.pUserData.pAchievementFour);
        }

        private static Texture Board(string ad)
        {
            // Reads sharedMaterial so that checking a board does not create a material instance on
            // it.
            return GameObject.Find(ad).GetComponent<Renderer>().sharedMaterial.mainTexture;
        }

        [Fact]
        public void RestTestLogsTheServerTimeOrTheUnreachableServer()
        {
            BootToHome();
            Type("add RestTest", "wait 1");
            // The response body is logged as ten digits.
            Assert.Matches(@"resp: \d{10}", mLog.ToString());

            Server.Dispose();
            Type("add RestTest", "wait 1");
            Assert.Contains("Err: ServerNotAvailableError", mLog.ToString());
        }

        [Fact]
        public void TheServerTimeTimerKeepsItsEncryptedStartAcrossARestartAndEnds()
        {
            BootToHome();
            Type("add SSTimerTest", "click SSTimerTest.Button1Click", "wait 3");
            Assert.Contains("[Text] 00:03", Type("screen"));
            // The player leaves the game (the device takes its focus), then the game is closed.
            UnityEngine.Object.FindObjectOfType<SSTimer>().SendMessage("OnApplicationFocus", false);
            Restart();
            string stamp = PlayerPrefsPlus.GetString("GlobalTimerSTS", string.Empty);
            int start = int.Parse(Assets.USecurity.AES.Decrypt(stamp, "<ENCRYPTION_KEY>"));
            // The start is stored encrypted: it decrypts to an integer, and that integer never
            // appears in the stored text.
            Assert.DoesNotContain(start.ToString(), stamp);

            BootToHome();
            Type("add SSTimerTest", "wait 1");
            Assert.Contains("resume", mLog.ToString());
            Assert.True(RunUntil(() => mLog.ToString().Contains("** TT Done **"), 12f));
            Assert.Contains("[Text] Start Timer", Type("screen"));
            // Once the timer finishes, its stored start is removed.
            Assert.False(PlayerPrefsPlus.HasKey("GlobalTimerSTS"));
        }

        [Fact]
        public void ASetRewardStillCountingDownIsNotifiedAtItsEndWhenTheGameGoesToTheBackground()
        {
            BootToHome();
            // Going to the background schedules the set reward's notification.
            Type("click ProfileManager.UnlockAll", "press BtnLegend", "wait 2", "background");
            AndroidNotification notification = Assert.Single(AndroidNotificationCenter.Scheduled);
            Assert.Equal("Reward ready", notification.Title);
            Assert.Equal("Your set reward is ready to claim.", notification.Text);
            // The countdown is four hours, so the fire time falls between 3.99 and 4.0 hours from
            // now.
            Assert.InRange((notification.FireTime - DateTime.Now).TotalHours, 3.99, 4.0);
            Type("foreground");
            // Coming back to the foreground cancels the pending notification.
            Assert.Empty(AndroidNotificationCenter.Scheduled);

            // Three hours later on the device clock, one is left.
            long start = long.Parse(ObscuredPrefs.GetString("RewardTimer_SetIndex0TIME"));
            // Moving the stored start three hours earlier leaves 4 - 3 = 1 hour to run.
            ObscuredPrefs.SetString("RewardTimer_SetIndex0TIME", (start - TimeSpan.FromHours(3).Ticks).ToString());
            Type("background");
            Assert.InRange((Assert.Single(AndroidNotificationCenter.Scheduled).FireTime - DateTime.Now).TotalHours, 0.99, 1.0);
        }

        [Fact]
        public void AchievementsInSettingsTryTheSignInOrShowNoInternetOffline()
        {
            BootToHome();
            Type("press _BtnSetting", "wait 1", "press BtnAchievements", "wait 2");
            Assert.Equal(1, Count("GameSocialAdapter: sign-in failed"));

            // The server command needs the server to be set before "server stop".
            Commands.Server = Server;
            string screen = Type("server stop", "wait 1", "press BtnAchievements", "wait 2", "screen");
            // Offline, no second sign-in is tried. No Internet is shown instead.
            Assert.Equal(1, Count("GameSocialAdapter: sign-in failed"));
            Assert.Contains("[_TextTitle] No Internet", screen);
        }

        [Fact]
        public void TheGamesTestScriptsRunWhenAddedToTheOpenScene()
        {
            BootToHome();
            string[] scripts =
            {
                "EveTest", "RestTest", "SSTimerTest", "StateMachineTest", "GamePlayEventTest", "CrowdTest", "UIVfxTest", "temp",
                "KeyCodeExample", "LocalizeController", "Bullet", "SoundSample", "LoadTestScene", "Example"
            };
            foreach (string script in scripts)
            {
                Assert.Contains("added " + script, Type("add " + script));
            }
            // Set before the key press so the callback log names S_3.
            UnityEngine.Object.FindObjectOfType<StateMachineTest>().selectSate = StateMachineTest.DummyStates.S_3;
            string screen = Type("wait 1", "key X", "screen");

            Assert.Contains("Plain text: Hello, world!", screen);
            Assert.Contains("AA1Call 552.55xx", mLog.ToString());
            Assert.Contains("STATE CHANGE CALL BACK RECEVIED :S_3", mLog.ToString());
            // The crowd sheet steps to its next cell each second.
            Material sheet = GameObject.Find("CrowdTest").GetComponent<SpriteRenderer>().material;
            Vector2 cell = sheet.mainTextureOffset;
            // 1.5 seconds is longer than the one-second step, so at least one step has happened.
            Type("wait 1.5");
            Assert.NotEqual(cell, sheet.mainTextureOffset);
            // An unknown script name is reported rather than thrown.
            Assert.Contains("add: no component NoSuchScript", Type("add NoSuchScript"));
        }

        private string StartServer()
        {
            // Both the resources and the content served are read from the repository.
            Resources.Root = Path.Combine(Program.FindRepoRoot(), "src", "Resources");
            Server = new GameServer.GameServerStandIn();
            Server.Start(Path.Combine(Program.FindRepoRoot(), "cms"), 0);
            return Server.BaseUrl;
        }
    }
}
