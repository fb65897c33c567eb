// Legendary mode: the timeline (its files downloaded when opened), paging its sets, playing a match for its energy, the win's
// rewards, the set reward's timer and its claim.
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using ss;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class LegendTests : GameTestBase
    {
        private static ProfileManager Profile
        {
            get { return ProfileManager.Instance; }
        }

        /// <summary>Runs the typed commands with a second of game time after each; returns what the last `screen` printed.</summary>
        private string Do(params string[] commands)
        {
            foreach (string command in commands)
            {
                Type(command, "wait 1");
            }
            return Type("screen");
        }

        [Fact]
        public void LegendaryOpensOnItsDownloadedFilesAndItsSetsArePaged()
        {
            BootToHome();
            string screen = Do("press BtnLegend", "wait 2");
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Drive.LocalContent, "LegendaryWin_Reputation.json")));
            Assert.Contains("[_MatchName] First Steps", screen);
            Assert.Contains("[_ButtonTextPlay] Play", screen);
            Assert.Contains("[_ButtonText] Set - 03", screen);

            UiLegendaryTimeline timeline = UnityEngine.Object.FindObjectOfType<UiLegendaryTimeline>();
            Do("click UiLegendaryTimeline.NextSet");
            Assert.Equal(1, timeline._SetViewScrollSnap.CurrentPage);
            Assert.Equal(5, timeline._ScrollSnap.CurrentPage);
            // The page's end event frees the pager for the next turn.
            Do("click UiLegendaryTimeline.NextSet", "click UiLegendaryTimeline.PrevSet");
            Assert.Equal(1, timeline._SetViewScrollSnap.CurrentPage);
            Assert.Equal(5, timeline._ScrollSnap.CurrentPage);
        }

        [Fact]
        public void PlayingAMatchSpendsItsEnergyAndAnEmptyBarOffersARefillInstead()
        {
            BootToHome();
            Assert.True(Profile.ConsumeEnergy(5));
            string screen = Do("press BtnLegend", "wait 2", "press BtnPlay", "wait 1");
            Assert.Contains("[_TextTitle] Out of Energy", screen);
            Assert.Equal("Home", SceneManager.GetActiveScene().name);

            Do("press btn_yes");
            Profile.AddEnergy(2);
            Do("press BtnPlay", "wait 2");
            Assert.Equal(1, Profile.GetCurrEnergy());
            Assert.True(RunUntil(() => SceneManager.GetSceneByName("ballphysics").IsValid(), 10f));
        }

        [Fact]
        public void AWinPaysItsRpXpAndCoinsOnceInFullAndAReplayItsShare()
        {
            BootToHome();
            Do("press BtnLegend", "wait 2");
            // Match 1 (40 RP a level, 50 XP, 100 coins) won with 15 of 30 balls left, with a four and a six.
            Profile.UpdateLegendaryModeProgression(0, 0, true, 0, 1, 1, 0, 0, 12, 0, 15);
            Assert.Equal(40 + 2 + 4, Profile.GetCurrRP());
            Assert.Equal(50, Profile.GetCurrXp());
            Assert.Equal(100, Profile.GetCurrGrindCurrencyCnt());
            Assert.Equal(1, Profile.pUserData.pIndexOf_LastUnlockedLegendaryModeSetItem);

            Profile.UpdateLegendaryModeProgression(0, 0, true, 0, 0, 0, 0, 0, 12, 0, 0);
            Assert.Equal(46 + 4, Profile.GetCurrRP());
            Assert.Equal(75, Profile.GetCurrXp());
            Assert.Equal(150, Profile.GetCurrGrindCurrencyCnt());
            Assert.Equal(1, Profile.pUserData.pIndexOf_LastUnlockedLegendaryModeSetItem);
        }

        [Fact]
        public void AFinishedSetsRewardWaitsForItsTimerThenIsClaimedOnceAndKept()
        {
            BootToHome();
            // The first set is won: the frontier is the second set's first match.
            UserProfileDataContainer data = Profile.pUserData;
            data.pIndexOf_LastUnlockedLegendaryModeSet = 1;
            string screen = Do("press BtnLegend", "wait 2");
            Assert.Contains("[_TextRewardClaim] Tap to claim", screen);
            Assert.Equal(1, Profile.pUserData.pLegendaryModeSetReward[0]);

            screen = Do("press _ButtonReward");
            Assert.Contains("[_TextTitle] Coins Reward", screen);
            Assert.Contains("[Text] Claim Now", screen);
            Assert.Contains("No ads are available right now.", Do("press _ButtonAD"));
            Do("press _ButtonWait", "press _ButtonReward", "press _ButtonWait");
            Assert.Equal(0, Profile.GetCurrGrindCurrencyCnt());

            // Four hours later (the device clock), after a restart.
            long start = long.Parse(ObscuredPrefs.GetString("RewardTimer_SetIndex0TIME"));
            ObscuredPrefs.SetString("RewardTimer_SetIndex0TIME", (start - TimeSpan.FromHours(4).Ticks).ToString());
            Restart();
            BootToHome();
            Do("press BtnLegend", "wait 2");
            Assert.Equal(2, Profile.pUserData.pLegendaryModeSetReward[0]);
            screen = Do("press _ButtonReward");
            Assert.Contains("[_TextClaim] 500", screen);
            Assert.Equal(500, Profile.GetCurrGrindCurrencyCnt());
            screen = Do("press _ButtonClose", "wait 3");
            Assert.Contains("[_TextRewardClaim] Claimed", screen);

            Do("press _ButtonReward", "press _ButtonClose");
            Restart();
            BootToHome();
            Assert.Contains("[_TextRewardClaim] Claimed", Do("press BtnLegend", "wait 2"));
            Assert.Equal(500, Profile.GetCurrGrindCurrencyCnt());
        }
    }
}
