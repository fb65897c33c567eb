// The start: from Bootstrapper through the content sync and LoadingScene to the Home menu, and again from the saved files.
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests : GameTestBase
    {
        [Fact]
        public void TheGameSyncsItsContentReachesHomeAndStartsAgainFromTheSavedFiles()
        {
            BootToHome();

            string screen = Type("screen");
            Assert.Contains("(active: Home)", screen);
            Assert.Contains("Quick Play", screen);
            Assert.True(StaticGameData.Instance.FetchInitiaLaunchDataSuccess());
            Assert.True(File.Exists(Path.Combine(DataPath, "CMS", "GlobalData.json")));
            Assert.NotNull(ProfileManager.Instance);

            Restart();
            // An old timestamp on the saved file shows whether the second boot rewrote it. The
            // assert at the end requires that it kept the saved copy.
            File.SetLastWriteTimeUtc(Path.Combine(DataPath, "CMS", "GlobalData.json"), new System.DateTime(2001, 1, 1));
            BootToHome();

            Assert.Contains("(active: Home)", Type("screen"));
            Assert.Equal(new System.DateTime(2001, 1, 1), File.GetLastWriteTimeUtc(Path.Combine(DataPath, "CMS", "GlobalData.json")));
        }
    }
}
