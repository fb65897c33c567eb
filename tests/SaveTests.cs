// The game's saves: objects stored through PlayerPrefsPlus (BinaryFormatter + ObscuredPrefs) survive a restart.
using ss;
using Xunit;

namespace Game.Tests
{
    public class SaveTests : GameTestBase
    {
        [Fact]
        public void LegendaryProgressSavedThroughPlayerPrefsPlusIsKeptAcrossARestart()
        {
            LegendaryProgressionData.LegendaryProgressData progress = new LegendaryProgressionData.LegendaryProgressData
            {
                pIndexOf_LastUnlockedLegendaryModeSet = 2,
                pIndexOf_LastUnlockedLegendaryModeSetItem = 3,
                pLegendaryModeProgressionData = new byte[] { 1, 1, 0 }
            };
            PlayerPrefsPlus.SetObject("LegendProgress", progress);
            PlayerPrefsPlus.SetBool("Vibration", true);

            // The restart drops whatever was held in memory, so every assert below reads only what
            // was written to storage.
            Restart();

            LegendaryProgressionData.LegendaryProgressData loaded =
                (LegendaryProgressionData.LegendaryProgressData)PlayerPrefsPlus.Load("LegendProgress");
            Assert.Equal(2, loaded.pIndexOf_LastUnlockedLegendaryModeSet);
            Assert.Equal(3, loaded.pIndexOf_LastUnlockedLegendaryModeSetItem);
            Assert.Equal(new byte[] { 1, 1, 0 }, loaded.pLegendaryModeProgressionData);
            Assert.True(PlayerPrefsPlus.GetBool("Vibration"));
            // A key that was never written loads as null rather than as a default object, so a
            // caller must check before casting.
            Assert.Null(PlayerPrefsPlus.Load("NeverSaved"));
        }
    }
}
