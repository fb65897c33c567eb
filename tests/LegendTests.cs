// Legendary mode: the tutorial match a new profile plays first, the timeline (its files downloaded when opened), paging its
// sets, playing a match for its energy, the win's rewards, the set reward's timer and its claim.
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

        private static GamePlayLegendaryMode Game
        {
            get { return UnityEngine.Object.FindObjectOfType<GamePlayLegendaryMode>(); }
        }

        private static ScoreCard Score
        {
            get { return Game.pScoreCardData; }
        }

        private static bool Loaded(string scene)
        {
            // Equality operators share one precedence and group left, so this reads (active !=
            // "Home") == (scene != "Home"): asking for Home needs Home active, any other scene
            // needs something other than Home active. It must also be loaded with no LoadingScene
            // left.
            return SceneManager.GetActiveScene().name != "Home" == (scene != "Home")
                && SceneManager.GetSceneByName(scene).isLoaded && !SceneManager.GetSceneByName("LoadingScene").IsValid();
        }

        /// <summary>From the timeline, the nth match tile's button to the pre-match screen (its Play), to the first ball.</summary>
        private string PlayMatch(int nth)
        {
            Type("press controller", "press BtnLegend", "wait 2", "press BtnPlay " + nth);
            Assert.True(RunUntil(() => Loaded("ballphysics") && UnityEngine.Object.FindObjectOfType<UIPreMatchInfo>() != null, 60f));
            string preMatch = Type("wait 1", "screen");
            Type("press BtnPlayMatch");
            Assert.True(RunUntil(() => Game.pCurrGamePlayState == GamePlayState.STATE_WAIT_FOR_USER_INPUT, 20f));
            return preMatch;
        }

        /// <summary>
        /// One ball: the bowl tap, the stick up when the ball is lead seconds from the bat (early: the ball goes into the
        /// field), up again to run; then until the ball's result is applied or a popup asks.
        /// </summary>
        private void Ball(float lead)
        {
            // Counted before the bowl, so a longer list afterwards means this ball's result was
            // recorded.
            int balls = Score.pSavedBallList.Count;
            Type("click UILegendaryModeHUD.OnBowl");
            Transform ball = GameObject.Find("ballPhysicsObj").transform;
            CoreEngineInterfaceScript engine = UnityEngine.Object.FindObjectOfType<CoreEngineInterfaceScript>();
            // The position is read only after release and once the ball is inside z 12, so the
            // wait below measures a ball in flight.
            Assert.True(RunUntil(() => engine.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE && ball.position.z < 12f, 10f));
            CoreBowlingScript bowling = engine.CoreBowlingObj.GetComponent<CoreBowlingScript>();
            float speed = bowling.getThrowBallParams(bowling.pCurrBallType).Magnitude;
            // The stick goes up when z drops below -8.5 + lead × speed; at speed 20 and lead 0.5
            // that is z < 1.5. A timeout is not asserted, so the swing still happens.
            RunUntil(() => ball.position.z < -8.5f + lead * speed, 5f);
            // The first up is the shot; the second, half a second later, calls the run.
            Type("axis Vertical 1", "wait 0.1", "axis Vertical 0", "wait 0.5", "axis Vertical 1", "wait 0.1", "axis Vertical 0");
            // A popup also ends the wait, because a dismissal can raise the revive offer before
            // the ball is saved.
            Assert.True(RunUntil(() => Game.pCurrGamePlayState == GamePlayState.STATE_GAME_OVER || Score.pSavedBallList.Count > balls
                || UiScreenManager.pInstance.GetDialog(), 30f));
            Type("wait 2");
        }

        /// <summary>The tutorial played through (README "Legendary mode"): each step's Continue, the swipes, the run and loft buttons.</summary>
        public static readonly string[] Tutorial =
        {
            "press _ContinueButton", "wait 2", "press _ContinueButton", "wait 4.5", "press _ContinueButton", "wait 2",
            "swipe 0 100", "wait 4", "press _ContinueButton", "wait 5", "press _ContinueButton", "wait 4.4", "swipe 0 100", "wait 4",
            "press _ContinueButton", "wait 8", "press _ContinueButton", "wait 4.4", "swipe 0 100", "wait 2.5", "press _RunAnimObj", "wait 3",
            "press _ContinueButton", "wait 6", "press _ContinueButton", "wait 2", "swipe 0 100", "wait 4", "press _ContinueButton", "wait 6",
            "press _ContinueButton", "wait 1.8", "swipe 0 100", "wait 4.5", "press _ContinueButton", "wait 8", "press _ContinueButton",
            "wait 5", "swipe 0 100", "wait 4", "press _ContinueButton", "wait 14", "press _LoftAnimObj", "wait 6", "swipe 0 100", "wait 5",
            "press _ContinueButton", "wait 14", "press _ContinueButton", "wait 3"
        };

        [Fact]
        public void ANewProfilePlaysTheTutorialMatchFirstItsRewardsThenHomeAndNotAgain()
        {
            Boot();
            // The welcome caption, not Home, proves a new profile goes straight into the tutorial.
            Assert.True(RunUntil(() => Type("screen").Contains("[_FTUEText] Welcome to the legend journey"), 60f));
            Assert.True(SceneManager.GetSceneByName("ballphysics").isLoaded);
            Type("wait 2");
            // The screen is read after every step, because captions come and go; the checks below
            // search all of them.
            string result = string.Concat(System.Linq.Enumerable.Select(Tutorial, line => Type(line, "screen")));
            Assert.Contains("[_FTUEText] Great shot!", result);
            Assert.Contains("[_FTUEText] Runs on the board!", result);
            Assert.Contains("[_FTUEText] That is huge!", result);
            Assert.Contains("[_RewardXPText] 50", result);
            Type("press _ContinueButton");
            Assert.True(RunUntil(() => Loaded("Home"), 30f));
            // The tutorial pays 50 XP, 20 RP and 10 gems.
            Assert.Equal(50, Profile.GetCurrXp());
            Assert.Equal(20, Profile.GetCurrRP());
            Assert.Equal(10, Profile.GetCurrPremiumCurrencyCnt());

            // After a restart the same profile boots to Home, so the tutorial is not replayed.
            Restart();
            Boot();
            Assert.True(RunUntil(() => Loaded("Home"), 60f));
        }

        [Fact]
        public void LegendaryOpensOnItsDownloadedFilesAndItsSetsArePaged()
        {
            BootToHome();
            string screen = Do("press BtnLegend", "wait 2");
            // Opening the timeline leaves its downloaded file in local content.
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Drive.LocalContent, "LegendaryWin_Reputation.json")));
            Assert.Contains("[_MatchName] First Steps", screen);
            Assert.Contains("[_ButtonTextPlay] Play", screen);
            Assert.Contains("[_ButtonText] Set - 03", screen);

            UiLegendaryTimeline timeline = UnityEngine.Object.FindObjectOfType<UiLegendaryTimeline>();
            Do("click UiLegendaryTimeline.NextSet");
            // One set forward moves the match pager to page 5 as well.
            Assert.Equal(1, timeline._SetViewScrollSnap.CurrentPage);
            Assert.Equal(5, timeline._ScrollSnap.CurrentPage);
            // The page's end event frees the pager for the next turn.
            Do("click UiLegendaryTimeline.NextSet", "click UiLegendaryTimeline.PrevSet");
            // Next then Prev lands on the same pages, which shows both turns were taken.
            Assert.Equal(1, timeline._SetViewScrollSnap.CurrentPage);
            Assert.Equal(5, timeline._ScrollSnap.CurrentPage);
        }

        [Fact]
        public void PlayingAMatchSpendsItsEnergyAndAnEmptyBarOffersARefillInstead()
        {
            BootToHome();
            // Taking 5 leaves the bar empty, so Play must offer a refill and stay on Home.
            Assert.True(Profile.ConsumeEnergy(5));
            string screen = Do("press BtnLegend", "wait 2", "press BtnPlay", "wait 1");
            Assert.Contains("[_TextTitle] Out of Energy", screen);
            Assert.Equal("Home", SceneManager.GetActiveScene().name);

            Do("press btn_yes");
            Profile.AddEnergy(2);
            Do("press BtnPlay", "wait 2");
            // Starting from 0 + 2, the match takes one: 1 left.
            Assert.Equal(1, Profile.GetCurrEnergy());
            Assert.True(RunUntil(() => SceneManager.GetSceneByName("ballphysics").IsValid(), 10f));
        }

        [Fact]
        public void TheFirstMatchChasedFromItsStartIsWonItsRewardsShownAndTheNextMatchStaysUnlockedAfterARestart()
        {
            BootToHome();
            // The seed fixes the bowler and deliveries, so a 0.5 s lead wins every time.
            UnityEngine.Random.InitState(1);
            string preMatch = PlayMatch(1);
            Assert.Contains("[TextTargetScore] 12(30)", preMatch);
            Assert.Contains("[TextCurrentScore] 201/5", preMatch);
            Assert.Contains("[_TextTeamScore] 201/5", Type("screen"));
            // Ball returns on game over, which ends the loop.
            while (Game.pCurrGamePlayState != GamePlayState.STATE_GAME_OVER)
            {
                Ball(0.5f);
            }
            string win = Type("wait 3", "screen");
            Assert.Contains("[_TextTitle] You Won!", win);
            Assert.Contains("[_TextRP] 40", win);
            Assert.Contains("[_TextXP] 50", win);
            Assert.Contains("[_TextGrindCurrency] 100", win);

            Type("press _BtnContinue");
            Assert.True(RunUntil(() => Loaded("Home"), 30f));
            Restart();
            BootToHome();
            string timeline = Do("press BtnLegend", "wait 2");
            // Match 1 is now a replay, and match 2 is still playable after the restart.
            Assert.Contains("[_ButtonTextPlay] Replay", timeline);
            Assert.Contains("[_ButtonTextPlay] Play", timeline);
            Assert.Equal(100, Profile.GetCurrGrindCurrencyCnt());
            Assert.Equal(1, Profile.pMatchesWon);
        }

        [Fact]
        public void ADismissalOffersARevivetakenForGemsThenRefusedTheLossShowsItsRpAndRetryCostsEnergyOnce()
        {
            BootToHome();
            UserProfileDataContainer data = Profile.pUserData;
            // This unlocks the second match without playing the first.
            data.pIndexOf_LastUnlockedLegendaryModeSetItem = 1;
            Profile.AddPremiumCurrency(20);
            UnityEngine.Random.InitState(1);
            PlayMatch(2);
            // Run out going for a second run.
            Ball(0.35f);
            string offer = Type("wait 2", "screen");
            Assert.Contains("[_TextTitle] You Are Out", offer);
            Assert.Contains("[Text] 5", offer);
            Type("press btn_no", "wait 3");
            // Gems fall from 20 to 15, so the 5-gem revive was paid.
            Assert.Equal(15, Profile.GetCurrPremiumCurrencyCnt());
            Assert.True(RunUntil(() => Game.pCurrGamePlayState == GamePlayState.STATE_WAIT_FOR_USER_INPUT, 30f));

            Ball(0.35f);
            // The second revive costs 10, double the first.
            Assert.Contains("[Text] 10", Type("wait 2", "screen"));
            string lose = Type("press btn_yes", "wait 5", "screen");
            Assert.Contains("[_TextTitle] You Lost", lose);
            Assert.Contains("[_TextRP] -2", lose);
            // Refusing leaves the gems at 15 and takes RP from 0 to -2.
            Assert.Equal(-2, Profile.GetCurrRP());
            Assert.Equal(15, Profile.GetCurrPremiumCurrencyCnt());

            Type("press _BtnRetry", "wait 5");
            // 5 − 1 for the match − 1 for the retry = 3, so the retry cost energy only once.
            Assert.Equal(3, Profile.GetCurrEnergy());
            Assert.Equal(1, Profile.pUserData.pTotalLoseCount);
            Assert.Contains("[_TextRemainingBall] 36", Type("screen"));
        }

        [Fact]
        public void AMatchLeftInTheMiddleIsResumedAfterARestartOrForfeitedFromAnotherMatch()
        {
            BootToHome();
            UnityEngine.Random.InitState(1);
            PlayMatch(1);
            Ball(0.5f);
            Ball(0.5f);
            Assert.Contains("[_TextTitle] Exit Match", Type("click UILegendaryModeHUD.OnPause True", "wait 1", "press _ExitButton", "wait 1", "screen"));
            Type("press btn_yes");
            Assert.True(RunUntil(() => Loaded("Home"), 30f));
            // Leaving mid-match stores the match's id for resuming.
            Assert.Equal("0_0", PlayerPrefsPlus.GetString("KEY_LAST_SAVED_LEGEND_MATCH_ID", string.Empty));

            Restart();
            BootToHome();
            Assert.Contains("[_ButtonTextContinue] Continue", Do("press BtnLegend", "wait 2"));
            PlayMatch(1);
            // The match resumes at 203/5, the 201/5 start plus the two balls played.
            Assert.Contains("[_TextTeamScore] 203/5", Type("screen"));
            // 5 − 1 from the first start leaves 4, so resuming costs nothing.
            Assert.Equal(4, Profile.GetCurrEnergy());
            Type("click UILegendaryModeHUD.OnPause True", "wait 1", "press _ExitButton", "wait 1", "press btn_yes");
            Assert.True(RunUntil(() => Loaded("Home"), 30f));

            // The second match, unlocked: the saved one must be resumed or forfeited first.
            UserProfileDataContainer data = Profile.pUserData;
            data.pIndexOf_LastUnlockedLegendaryModeSetItem = 1;
            string popup = Do("press BtnLegend", "wait 2", "press BtnPlay 2", "wait 1");
            // Starting another match first offers to forfeit the saved one for -2 RP.
            Assert.Contains("[_TextRP] -2", popup);
            Assert.Contains("[Text] Forfeit", popup);
            Assert.Contains("[_LYouLost] You lost reputation points", Do("press BtnForfeit", "wait 1", "press btn_yes", "wait 2"));
            Assert.Equal(-2, Profile.GetCurrRP());
            // The forfeit drops the saved match.
            Assert.False(PlayerPrefsPlus.HasKey("KEY_LAST_SAVED_LEGEND_MATCH_ID"));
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
            // The replay pays a share: RP 46 → 50, XP 50 → 75, coins 100 → 150.
            Assert.Equal(46 + 4, Profile.GetCurrRP());
            Assert.Equal(75, Profile.GetCurrXp());
            Assert.Equal(150, Profile.GetCurrGrindCurrencyCnt());
            // A replay unlocks nothing further.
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
            // State 1: the set is finished and its timer is running.
            Assert.Equal(1, Profile.pUserData.pLegendaryModeSetReward[0]);

            screen = Do("press _ButtonReward");
            Assert.Contains("[_TextTitle] Coins Reward", screen);
            Assert.Contains("[Text] Claim Now", screen);
            Assert.Contains("No ads are available right now.", Do("press _ButtonAD"));
            Do("press _ButtonWait", "press _ButtonReward", "press _ButtonWait");
            // Neither the unavailable ad nor waiting pays before the timer ends.
            Assert.Equal(0, Profile.GetCurrGrindCurrencyCnt());

            // Four hours later (the device clock), after a restart.
            long start = long.Parse(ObscuredPrefs.GetString("RewardTimer_SetIndex0TIME"));
            // DateTime ticks are 100 ns, so 4 hours is 144,000,000,000 ticks subtracted from the
            // stored start.
            ObscuredPrefs.SetString("RewardTimer_SetIndex0TIME", (start - TimeSpan.FromHours(4).Ticks).ToString());
            Restart();
            BootToHome();
            Do("press BtnLegend", "wait 2");
            // State 2: the timer has run out and the reward can be claimed.
            Assert.Equal(2, Profile.pUserData.pLegendaryModeSetReward[0]);
            screen = Do("press _ButtonReward");
            Assert.Contains("[_TextClaim] 500", screen);
            Assert.Equal(500, Profile.GetCurrGrindCurrencyCnt());
            screen = Do("press _ButtonClose", "wait 3");
            Assert.Contains("[_TextRewardClaim] Claimed", screen);

            // A second claim pays nothing, and after a restart the coins stay at 500.
            Do("press _ButtonReward", "press _ButtonClose");
            Restart();
            BootToHome();
            Assert.Contains("[_TextRewardClaim] Claimed", Do("press BtnLegend", "wait 2"));
            Assert.Equal(500, Profile.GetCurrGrindCurrencyCnt());
        }
    }
}
