// Event mode: the Events tab behind its level, the entry for an event ticket, the team of eleven cards and their stamina, the
// event match won and lost with its trophies and rewards, the standing, a match left and resumed, and what a restart keeps.
using System.Linq;
using ss;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class EventTests : GameTestBase
    {
        private const string EventId = "EVENT_01";

        private static GamePlayEventMode Game
        {
            get { return Object.FindObjectOfType<GamePlayEventMode>(); }
        }

        private static ScoreCard Score
        {
            get { return Game.pScoreCardData; }
        }

        private static UserProfileDataContainer.EventProgressionData Progression
        {
            get
            {
                UserProfileDataContainer.EventProgressionData progression = new UserProfileDataContainer.EventProgressionData();
                ProfileManager.Instance.GetParticipatedEventInfo(EventId, ref progression);
                return progression;
            }
        }

        private static CricketerCard Card(int cricketerId)
        {
            return ProfileManager.Instance.GetCrickterCardInfo(cricketerId);
        }

        private static int Tickets
        {
            get { return ProfileManager.Instance.GetInventoryItemCount(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForEventTicket); }
        }

        /// <summary>Home on a profile at the unlock level (250 XP: level 3, whose level-ups gave two event tickets).</summary>
        private void Home()
        {
            BootToHome();
            Type("press controller", "click ProfileManager.AddXpLocally 250", "wait 1");
        }

        /// <summary>The tab opened past its unlocked popup, the event entered for a ticket.</summary>
        private void Enter()
        {
            Home();
            Type("press BtnEvents", "wait 1", "press btn_ok", "wait 3", "press _ButtonEnter", "wait 1", "press btn_ok", "wait 2");
        }

        /// <summary>The team selection opened (the game server's clock, which stamina follows, asked for).</summary>
        private void Selection()
        {
            Type("press _ButtonPlay", "wait 1");
            Assert.True(RunUntil(() => TimeSynchronizer.Instance.TimeStampReceivedFlag, 10f));
        }

        /// <summary>The default cards (101 to 111: cricketers 1 to 11) picked on the team selection.</summary>
        private void PickTeam()
        {
            foreach (int card in Enumerable.Range(101, 11))
            {
                Type("press Card" + card);
            }
        }

        /// <summary>The team selection's play to the first ball (seeded: the target, bowlers and deliveries repeat).</summary>
        private void Play(int seed)
        {
            Random.InitState(seed);
            Type("press BtnEventMatch");
            Assert.True(RunUntil(() => Game != null && Game.pGameManagerRef.pCurrGameManagerState == GameManagerStates.RUNNING
                && Game.pCurrGamePlayState == GamePlayState.STATE_WAIT_FOR_USER_INPUT, 90f), "the match did not start");
        }

        /// <summary>
        /// One ball: the bowl tap; for a shot the stick up lead seconds before the ball reaches the bat, and the run button
        /// after it when asked.
        /// </summary>
        private void Ball(float lead, bool run = false)
        {
            Type("click UIHudHeader.Bowl");
            Transform ball = GameObject.Find("ballPhysicsObj").transform;
            CoreEngineInterfaceScript engine = Object.FindObjectOfType<CoreEngineInterfaceScript>();
            Assert.True(RunUntil(() => engine.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE && ball.position.z < 12f, 10f));
            if (lead > 0f)
            {
                CoreBowlingScript bowling = engine.CoreBowlingObj.GetComponent<CoreBowlingScript>();
                float speed = bowling.getThrowBallParams(bowling.pCurrBallType).Magnitude;
                RunUntil(() => ball.position.z < -8.5f + lead * speed, 5f);
                Type("axis Vertical 1", "wait 0.1", "axis Vertical 0");
                if (run)
                {
                    Type("wait 0.5", "press BtnRun");
                }
            }
            Assert.True(RunUntil(() => Game.pResult != GameResult.IN_PROGRESS || Game.pCurrGamePlayState == GamePlayState.STATE_WAIT_FOR_USER_INPUT, 40f));
        }

        /// <summary>Balls until the match is over; returns the result screen.</summary>
        private string PlayOut(float lead)
        {
            while (Game.pResult == GameResult.IN_PROGRESS)
            {
                Ball(lead);
            }
            return Type("wait 3", "screen");
        }

        private void BackHome()
        {
            Type("press BtnEventContinue");
            Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Home" && !SceneManager.GetSceneByName("LoadingScene").IsValid(), 60f));
            Type("wait 1");
        }

        [Fact]
        public void TheEventsTabOpensFromItsUnlockLevelAfterTheUnlockedPopup()
        {
            BootToHome();
            string locked = Type("press BtnEvents", "wait 1", "screen");
            Assert.Contains("[_TextTitle] Level Too Low", locked);
            Assert.Contains("[_TextBody] Reach a higher level to unlock this. Unlocks at Lvl 3", locked);
            Assert.DoesNotContain("_TextEventName", locked);
            // Its OK goes on to the legend, where levels are earned.
            Assert.Contains("[_ButtonText] Set - 01", Type("press btn_yes", "wait 3", "screen"));

            Type("click ProfileManager.AddXpLocally 250", "press BtnEvents", "wait 1");
            Assert.Contains("[_TextTitle] Events Unlocked", Type("screen"));
            string events = Type("press btn_ok", "wait 3", "screen");
            Assert.Contains("[_TextEventName] Champions Cup", events);
            Assert.Contains("[_TextEventInfo] vs Australia  2 Overs", events);
            Assert.Contains("[_TextReward] Reward: 10 Event Trophies, 100 Coins, 2 Gems, 20 XP", events);
            Assert.Contains("[_TextStanding] Play the event to enter the leaderboard.", events);
            // Once: the next time the tab opens at once.
            Assert.DoesNotContain("Events Unlocked", Type("press BtnHome", "wait 1", "press BtnEvents", "wait 1", "screen"));
        }

        [Fact]
        public void TheUnlockedPopupFollowsTheLevelUpPopupOnceThatHasLeftTheStack()
        {
            BootToHome();
            string unlocked = Type("click ProfileManager.AddXpLocally 260", "click UiHome.OnClickHome", "wait 10", "press btn_ok", "wait 1", "screen");
            Assert.Contains("[_TextTitle] Events Unlocked", unlocked);
            Assert.DoesNotContain("Level Up!", unlocked);
            Assert.DoesNotContain("Events Unlocked", Type("key Escape", "wait 1", "screen"));
            Assert.Contains("[_TextTitle] Quit Game", Type("key Escape", "wait 1", "screen"));
        }

        [Fact]
        public void AfterTheLegendsLastWinTheUnlockedPopupFollowsTheCongratulationOnceThatHasLeftTheStack()
        {
            BootToHome();
            byte[] wins = ProfileManager.Instance.pUserData.pLegendaryModeProgressionDataWin;
            wins[StaticGameData.Instance.GetLegendaryMatchCount() - 1] = 1;
            PlayerPrefsPlus.SetObject("KEY_LEGENDARY_DATA_WIN", wins);
            Assert.Contains("[_TextHeader] Congratulations", Type("click ProfileManager.AddXpLocally 260", "click UiHome.OnClickHome", "wait 10", "press btn_ok", "wait 1", "screen"));
            string unlocked = Type("press btn_ok", "wait 1", "screen");
            Assert.Contains("[_TextTitle] Events Unlocked", unlocked);
            Assert.DoesNotContain("Congratulations", unlocked);
        }

        [Fact]
        public void AnEventIsEnteredForATicketAndRefusedWithoutOne()
        {
            Home();
            ProfileManager.Instance.ConsumeItemFromInvetory(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForEventTicket, (uint)Tickets, false);
            Type("press BtnEvents", "wait 1", "press btn_ok", "wait 3");
            string refused = Type("press _ButtonEnter", "wait 1", "screen");
            Assert.Contains("[_TextTitle] Not Enough Event Tickets", refused);
            Assert.Contains("[Text] Get Tickets", refused);
            // Get Tickets opens the store, where they are sold; nothing was entered.
            Assert.Contains("[1023] Event Tickets x3", Type("press btn_yes", "wait 1", "screen"));
            Assert.False(ProfileManager.Instance.GetParticipatedEventInfo(EventId, ref mProgression));

            ProfileManager.Instance.AddItemToInventory(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForEventTicket, 2, false);
            string confirm = Type("press BtnEvents", "wait 1", "press _ButtonEnter", "wait 1", "screen");
            Assert.Contains("[_TextBody] Use an event ticket to enter this event?", confirm);
            Assert.Contains("[_TextValue] x1", confirm);
            string entered = Type("press btn_ok", "wait 2", "screen");
            Assert.Equal(1, Tickets);
            Assert.Contains("[_TextEventTicket] 1", entered);
            Assert.Contains("[_TextStanding] Event Trophies 0", entered);
            Assert.True(ProfileManager.Instance.GetParticipatedEventInfo(EventId, ref mProgression));
            // Entered once: a second entry is refused.
            Assert.False(ProfileManager.Instance.EnterToEvent(EventId));
        }

        private UserProfileDataContainer.EventProgressionData mProgression;

        [Fact]
        public void TheTeamIsElevenCardsWithStaminaEachSpendingAPointInTheMatch()
        {
            Enter();
            Selection();
            Card(1).ConsumeStamina(3);
            PickTeam();
            // The tired card is refused: ten are picked, and ten are not a team.
            string picked = Type("screen");
            Assert.Contains("[_TextTeam] My Team 10/11", picked);
            Assert.Contains("[Card101] [101] Quentin Foxcombe  COMMON  Stamina 0/3 Full Stamina 00:30:00\n", picked);
            Assert.Contains("[_TextTitle] Team Not Ready", Type("press BtnEventMatch", "wait 1", "screen"));
            Type("press btn_yes", "wait 1");

            // A tired card of the team (as after its matches) back for gems: 3 points of a common card at 5 gems each, 15
            // gems, first with 14 of them.
            ProfileManager.Instance.SetEventModeUserTeam(Enumerable.Range(1, 11).ToArray());
            ProfileManager.Instance.ConsumePremiumCurrency(ProfileManager.Instance.GetCurrPremiumCurrencyCnt() - 14);
            Type("press BtnEvents", "wait 1", "press _ButtonPlay", "wait 1", "press BtnRechargeAll", "wait 1");
            Assert.Contains("[_TextValue] x15", Type("screen"));
            Assert.Contains("[_TextTitle] Not Enough Gems", Type("press btn_ok", "wait 2", "screen"));
            Assert.Equal(0, Card(1).pCurrentStamina);
            Type("press btn_yes", "wait 1", "click ProfileManager.AddPremiumCurrencyLocally 1", "press BtnRechargeAll", "wait 1", "press btn_ok", "wait 2");
            Assert.Equal(0, ProfileManager.Instance.GetCurrPremiumCurrencyCnt());
            Assert.Equal(3, Card(1).pCurrentStamina);

            Play(4);
            Assert.Equal(new[] { 2, 2, 3 }, new[] { Card(1).pCurrentStamina, Card(2).pCurrentStamina, Card(9).pCurrentStamina });
            // The chosen cards against the event's team, at its stadium, its two overs.
            EventModeMatchData match = (EventModeMatchData)ProfileManager.Instance.GetCurrPlayingMatchData();
            Assert.Equal(Enumerable.Range(1, 11).OrderBy(i => i), match.GetUserTeamInfo().GetCricketerList().Select(c => c._CricketerId).OrderBy(i => i));
            Assert.Equal(2, match.GetOppoTeamInfo()._TeamId);
            Assert.Equal(12, match._BallsToPlay);
            Assert.True(SceneManager.GetSceneByName("EdenGardens").isLoaded);
            Assert.Equal(GameMode.EVENT, ProfileManager.Instance.GetCurrGameMode());
        }

        [Fact]
        public void AWonEventMatchCreditsItsTrophiesAndRewardAndHomeShowsTheStanding()
        {
            Enter();
            Selection();
            PickTeam();
            Play(4);
            Assert.Equal(15, ProfileManager.Instance.GetCurrPlayingMatchData()._TargetScore);
            Assert.Contains("[_TextTarget] Target 15", Type("press BtnLoft", "screen"));
            string won = PlayOut(0.25f);

            // 16 runs of four fours: 10 trophies for the win and 2 for each four; 100 coins, 2 gems and 20 XP.
            Assert.Contains("[_TextTitle] You Won!", won);
            Assert.Contains("[_TextTrophy] +18", won);
            Assert.Contains("[_TextEventTrophy] Event Trophies 18", won);
            Assert.Contains("[_TextGrindCurrency] 100", won);
            Assert.Contains("[_TextPremiumCurrency] 2", won);
            Assert.Contains("[_TextXP] 20", won);
            Assert.Equal(new[] { 18, 1 }, new[] { Progression._TrophyCnt, Progression._WinStreakCnt });
            Assert.Equal(270, ProfileManager.Instance.GetCurrXp());

            // Back at Home the event's first match is done: the standing opens, with the player's own row.
            BackHome();
            string standing = Type("screen");
            Assert.Contains("[_TextName] Guest User", standing);
            Assert.Contains("[_TextTropyCount] 18", standing);
            Assert.Contains("[_TextMessage] Could not load the leaderboard. Tap to retry.", standing);
            Assert.Contains("[_TextGrindCurrency] 100", standing);
            string profile = Type("press BtnProfile", "wait 1", "press BtnEventTab", "wait 1", "screen");
            Assert.Contains("[_TextEventMatchWon] 1", profile);
            Assert.Contains("[_TextEventTrophy] 18", profile);
            Assert.Contains("[_TextEvent4s] 4", profile);
            Assert.Contains("[_TextEventParticipate] 1", profile);
        }

        [Fact]
        public void AForfeitedMatchIsLostAndTheNextOneTiedEachOnItsScreen()
        {
            Enter();
            Selection();
            PickTeam();
            Play(4);
            Type("click UiEventModeHUD.OnPause", "wait 1", "press _ForfietButton", "wait 1");
            Assert.Contains("[_TextBody] Forfeit this match? It will count as a loss.", Type("screen"));
            string lost = Type("press btn_yes", "wait 3", "screen");
            Assert.Contains("[_TextTitle] You Lost", lost);
            Assert.Contains("[_TextTrophy] 0", lost);
            Assert.Contains("[_TextGrindCurrency] 0", lost);
            Assert.Equal(new[] { 0, 0 }, new[] { Progression._TrophyCnt, Progression._WinStreakCnt });
            Assert.False(PlayerPrefsPlus.HasKey(EventModeMatchData.KEY_SAVED_MATCH));

            // The next match from the team selection: lofted shots run for, 14 runs against a target of 15.
            BackHome();
            Type("press BtnEvents", "wait 1", "press _ButtonPlay", "wait 1");
            Play(4);
            Type("press BtnLoft");
            while (Game.pResult == GameResult.IN_PROGRESS)
            {
                Ball(0.25f, true);
            }
            string tied = Type("wait 3", "screen");
            Assert.Contains("[_TextTitle] Draw", tied);
            Assert.Contains("[_TextInfo] The scores are level!", tied);
            Assert.Equal(1, Card(1).pCurrentStamina);
        }

        [Fact]
        public void AMatchLeftInTheMiddleGoesOnAfterARestartWithTheProgressionAndStaminaKept()
        {
            Enter();
            Selection();
            PickTeam();
            Play(4);
            Ball(0f);
            Type("click UiEventModeHUD.OnPause", "wait 1", "press _ExitButton", "wait 1");
            Assert.Contains("[_TextBody] Leave this event match? You can continue it later.", Type("screen"));
            Type("press btn_yes");
            Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Home" && !SceneManager.GetSceneByName("LoadingScene").IsValid(), 60f));

            Restart();
            BootToHome();
            Assert.True(ProfileManager.Instance.GetParticipatedEventInfo(EventId, ref mProgression));
            Assert.Equal(2, Card(1).pCurrentStamina);
            string selection = Type("press BtnEvents", "wait 1", "press _ButtonPlay", "wait 1", "screen");
            Assert.Contains("[_TextPlay] Continue", selection);
            Assert.Contains("[_TextTeam] My Team 11/11", selection);
            Type("press BtnEventMatch");
            Assert.True(RunUntil(() => Game != null && Game.pGameManagerRef.pCurrGameManagerState == GameManagerStates.RUNNING
                && Game.pCurrGamePlayState == GamePlayState.STATE_WAIT_FOR_USER_INPUT, 90f));
            // The same match, one ball on, no stamina spent again.
            Assert.Equal(1, (int)Score.pScore.Ball);
            Assert.Contains("[_TextTarget] Target 15", Type("screen"));
            Assert.Equal(2, Card(1).pCurrentStamina);
        }

        [Fact]
        public void TheLastWicketIsRevivedUpToThreeTimesFromTheBallBeforeItThenTheMatchIsLost()
        {
            Enter();
            Selection();
            PickTeam();
            Play(4);
            Type("press BtnLoft");
            for (int revive = 1; revive <= 4; revive++)
            {
                // Nine down: the first ball's catch is the last wicket.
                Score.pScore.Wicket = 9;
                Ball(0.4f);
                if (revive <= 3)
                {
                    Assert.Equal(new[] { revive, 0 }, new[] { ProfileManager.Instance.pUserData.pReviveCount, (int)Score.pScore.Ball });
                    Assert.Equal(GameResult.IN_PROGRESS, Game.pResult);
                }
            }
            Assert.Equal(GameResult.LOST, Game.pResult);
            Assert.Equal("No revive left", Game.pLoseReason);
            Assert.Contains("[_TextTitle] You Lost", Type("wait 3", "screen"));
            Assert.Equal(0, ProfileManager.Instance.pUserData.pReviveCount);
        }

        [Fact]
        public void AMatchsTrophiesCountItsBoundariesLessItsWicketsAndNeverTakeTheEventBelowNone()
        {
            Enter();
            // A loss with a four, a six and two wickets: 2 + 3 - 2 * 5 trophies, from none.
            Assert.Equal(-5, ProfileManager.Instance.UpdateEventModeProgression(EventId, GameResult.LOST, 1, 1, 2, 20));
            Assert.Equal(0, Progression._TrophyCnt);
            // A tie pays no reward and ends the streak; a win pays its reward on top of its boundaries.
            Assert.Equal(10 + 4, ProfileManager.Instance.UpdateEventModeProgression(EventId, GameResult.WON, 2, 0, 0, 30));
            Assert.Equal(4, ProfileManager.Instance.UpdateEventModeProgression(EventId, GameResult.TIE, 2, 0, 0, 30));
            Assert.Equal(new[] { 18, 0 }, new[] { Progression._TrophyCnt, Progression._WinStreakCnt });
            Assert.Equal(100, ProfileManager.Instance.GetCurrGrindCurrencyCnt());
        }

        [Fact]
        public void TheTargetFollowsTheAIScoreRowOfTheWinStreakAndStaminaComesBackOverTime()
        {
            Enter();
            StaticGameData.Instance.FetchEventRelatedData();
            Assert.True(RunUntil(() => StaticGameData.Instance.FetchEventRelatedDataSuccess(), 10f));
            EventModeMatchData match = new EventModeMatchData { _EventId = EventId, _BallsToPlay = 12 };
            // Streak 0: a run rate of 6 to 8 over two overs, raised by 5 to 20 percent; streak 4: 10 to 13.
            for (int i = 0; i < 20; i++)
            {
                match.CalculateAIScore();
                Assert.InRange(match._TargetScore, 14, 20);
            }
            UserProfileDataContainer.EventProgressionData streak = Progression;
            streak._WinStreakCnt = 9;
            PlayerPrefsPlus.SetString("KEY_EVENT_" + EventId, JsonUtility.ToJson(streak));
            for (int i = 0; i < 20; i++)
            {
                match.CalculateAIScore();
                Assert.InRange(match._TargetScore, 22, 32);
            }

            // A common card gains a point each 600 s of the game server's clock, from when it was first spent.
            Type("press BtnEvents", "wait 1");
            Selection();
            Card(1).ConsumeStamina(2);
            int spent = PlayerPrefsPlus.GetInt(CricketerCard.CARD_ATTRIBUTE_START_TIME_STAMP + 101, 0);
            PlayerPrefsPlus.SetInt(CricketerCard.CARD_ATTRIBUTE_START_TIME_STAMP + 101, spent - 700);
            Assert.Equal(2, Card(1).pCurrentStamina);
            Assert.Equal(500.0, Card(1).CalculateRemainingTimeToIncrementFullStamina(), 0);
            // Spending again keeps the 100 s the next point has had.
            Card(1).ConsumeStamina(1);
            Assert.Equal(1, Card(1).pCurrentStamina);
            Assert.InRange(PlayerPrefsPlus.GetInt(CricketerCard.CARD_ATTRIBUTE_START_TIME_STAMP + 101, 0), spent - 101, spent - 99);
            PlayerPrefsPlus.SetInt(CricketerCard.CARD_ATTRIBUTE_START_TIME_STAMP + 101, spent - 5000);
            Assert.Equal(3, Card(1).pCurrentStamina);
        }
    }
}
