// The season (fixture) mode: from Home's Season tab the team, the fixture list, a fixture's match between its own two teams at
// the home team's stadium, won or lost, its reward, change team, the season's end and the trophy, and a restart.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class SeasonTests : GameTestBase
    {
        /// <summary>
        /// Fetched anew on each use. A test that changes the data must save it back, as the trophy
        /// test does.
        /// </summary>
        private static SeasonModePBData Progress
        {
            get { return StaticGameData.Instance.GetSeasonModeData().GetSeasonModePbData(); }
        }

        /// <summary>
        /// Looked up on each use. It is null outside a match scene, so it is only valid between
        /// Play and the return Home.
        /// </summary>
        private static GamePlaySeasonMode Game
        {
            get { return Object.FindObjectOfType<GamePlaySeasonMode>(); }
        }

        /// <summary>Home's Season tab, the team the presses pick (India first), the season's Next: the fixtures.</summary>
        private string Join(params string[] presses)
        {
            BootToHome();
            Type("press controller", "press BtnPremierLeague", "wait 1");
            // With no presses the first team (id 1) is kept. Each MyTeamNext steps one team on, so
            // one press gives Australia (id 2) and two give England (id 3).
            Type(presses);
            return Type("press BtnSeasonNext", "wait 1", "screen");
        }

        /// <summary>A fixture's play button, to the first ball of its match (the seed decides home or away).</summary>
        private void Play(int fixture, int seed = 0)
        {
            // The seed fixes the draws that follow, home or away among them. With seed 2, fixture
            // 0 is played away.
            Random.InitState(seed);
            Type("click UISeasonModeFixture.OnClickPlayButton " + fixture);
            Assert.True(RunUntil(() => Object.FindObjectOfType<UIBatsmanSelectionTableRow>() != null, 60f), "no match");
            Type("wait 1", "click UIQuickPlayModeBatsmanSelection.OnContinue");
            // This state marks the first ball as ready to bowl. The Ball and Forfeit helpers rely
            // on it.
            Assert.True(RunUntil(() => Game.pCurrGamePlayState == GamePlayState.STATE_WAIT_FOR_USER_INPUT, 20f));
        }

        /// <summary>Pause, forfeit, yes: the match is lost; its Continue goes Home.</summary>
        private void Forfeit()
        {
            Type("click UIQuickPlayModeHud.OnPause True", "wait 1", "click PausePopup.ButtonClick 5", "wait 1", "click UiDialog.ButtonClick 3", "wait 3");
            Assert.Equal(GameResult.LOST, Game.pResult);
            // After a forfeit, the scoreboard's Continue leads Home with no reward screen in
            // between.
            Type("click UIQuickPlayModeScoreBoard.OnContinue");
            Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Home", 60f));
        }

        /// <summary>One ball: the bowl tap, a shot (stick up) a quarter of a second before the ball reaches the bat, a run.</summary>
        private void Ball(bool shot)
        {
            // Counted before the bowl so that the wait at the end can tell when this delivery has
            // been recorded.
            int balls = Game.pScoreCardData.pSavedBallList.Count;
            Type("click UIQuickPlayModeHud.OnBowl");
            Transform ball = GameObject.Find("ballPhysicsObj").transform;
            CoreEngineInterfaceScript engine = Object.FindObjectOfType<CoreEngineInterfaceScript>();
            // Timing starts only once the ball is released and past z 12, so the bowl tap has
            // taken effect.
            Assert.True(RunUntil(() => engine.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE && ball.position.z < 12f, 10f));
            if (shot)
            {
                CoreBowlingScript bowling = engine.CoreBowlingObj.GetComponent<CoreBowlingScript>();
                float speed = bowling.getThrowBallParams(bowling.pCurrBallType).Magnitude;
                // This is a quarter of a second of travel before the bat at z -8.5. At a speed of
                // 30 the shot goes in once z drops below -1.
                RunUntil(() => ball.position.z < -8.5f + 0.25f * speed, 5f);
                Type("axis Vertical 1", "wait 0.1", "axis Vertical 0", "wait 0.5", "axis Vertical 1", "wait 0.1", "axis Vertical 0");
            }
            // A decided match also ends the wait, since the final ball may end the match before
            // any new entry is saved.
            Assert.True(RunUntil(() => Game.pResult != GameResult.IN_PROGRESS || Game.pScoreCardData.pSavedBallList.Count > balls, 30f));
            Type("wait 2");
        }

        [Fact]
        public void TheSeasonTabOpensTheTeamSelectionThenTheChosenTeamsFixtures()
        {
            string fixtures = Join("press MyTeamNext");

            Assert.Contains("[_MyTeamName] Australia", fixtures);
            Assert.Contains("[_OpponentTeamNameText] India", fixtures);
            // A team never appears as its own opponent in its fixtures.
            Assert.DoesNotContain("[_OpponentTeamNameText] Australia", fixtures);
            Assert.Equal(7, Object.FindObjectsOfType<SeasonModeFixture>().Length);
            // The choice is kept in two places, the season data and the profile, and both must
            // name the same team.
            Assert.Equal(2, Progress._CurrentUserTeamID);
            Assert.Equal(2, OfflineModeProfileData.Instance.GetIPLTeamId());
        }

        [Fact]
        public void TheSeasonsTeamScreenLeftForQuickPlayJoinsNoSeason()
        {
            BootToHome();
            Type("press BtnPremierLeague", "wait 1", "press BtnHome", "wait 1", "press BtnQuickPlay", "wait 1", "press BtnNext", "wait 1");
            // Leaving without the season's Next chooses no team. The profile says 0 and the season
            // data says -1, two different "none" values.
            Assert.Equal(0, OfflineModeProfileData.Instance.GetIPLTeamId());
            Assert.Equal(-1, Progress._CurrentUserTeamID);
        }

        [Fact]
        public void AFixtureIsPlayedBetweenItsOwnTeamsAtTheHomeTeamsStadium()
        {
            Join("press MyTeamNext");
            // Seed 2 draws an away fixture for fixture 0.
            Play(0, 2);

            // Away at India's ground: the quick play selection (Australia against Australia) plays no part.
            QuickPlayModeMatchData match = (QuickPlayModeMatchData)ProfileManager.Instance.GetCurrPlayingMatchData();
            // Both teams come from the fixture: Australia (2) for the user and India (1) as
            // opponent.
            Assert.Equal(new[] { 2, 1 }, new[] { match.GetUserTeamInfo()._TeamId, match.GetOppoTeamInfo()._TeamId });
            Assert.False(match._IsHomeGround);
            Assert.True(SceneManager.GetSceneByName("Wankhede_stadium").isLoaded);
            Assert.Contains("[_TextTeamName] Australia", Type("screen"));
        }

        [Fact]
        public void AWonFixturesRewardIsClaimedOnTheFixturesAndTheNextFixtureOpens()
        {
            Join();
            // With seed 4 and a shot on every ball, the match is won.
            Play(0, 4);
            while (Game.pResult == GameResult.IN_PROGRESS)
            {
                Ball(true);
                Type("click UIQuickPlayModeBatsmanSelection.OnContinue", "wait 1", "click UIQuickPlayModeScoreBoard.OnContinue");
                RunUntil(() => Game.pResult != GameResult.IN_PROGRESS || Game.pCurrGamePlayState == GamePlayState.STATE_WAIT_FOR_USER_INPUT, 30f);
            }
            Assert.Equal(GameResult.WON, Game.pResult);
            Type("wait 3", "click UIQuickPlayModeScoreBoard.OnContinue");
            Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Home", 60f));

            string reward = Type("press BtnPremierLeague", "wait 1", "screen");
            Assert.Contains("[_HeaderText] Match Reward", reward);
            // The reward is 200 coins and 40 XP. Nothing is credited until Claim is pressed.
            Assert.Contains("[_RewardCount] 200", reward);
            Assert.Contains("[_RewardCount] 40", reward);
            string claimed = Type("press BtnClaim", "wait 8", "screen");
            Assert.Contains("[_TextGrindCurrency] 200", claimed);
            Assert.Contains("[_TextLevelXp] 40", claimed);
            // The claim moves the unlock index from 0 to 1, which opens fixture index 1.
            Assert.Equal(1, Progress._LastUnlockMacthIndex);
            // Sorted because FindObjectsOfType returns objects in no fixed order.
            SeasonModeFixture[] tiles = Object.FindObjectsOfType<SeasonModeFixture>().OrderBy(t => t._fixtureIndex).ToArray();
            Assert.True(tiles[0]._WonStatusImage.activeInHierarchy);
            Assert.False(tiles[1]._OverlayObject.activeSelf);
            Assert.True(tiles[2]._LockStatusImage.activeInHierarchy);
        }

        [Fact]
        public void ALostFixtureCostsMoreNextTimeAndCoinsShortOpenTheUnpaidPurchase()
        {
            Join();
            Play(0);
            Forfeit();

            Assert.Equal(1, OfflineModeProfileData.Instance.GetMatchLoseCount());
            // A loss leaves the unlock index at 0, so the same fixture is played again.
            Assert.Equal(0, Progress._LastUnlockMacthIndex);
            string fixtures = Type("press BtnPremierLeague", "wait 1", "screen");
            Assert.DoesNotContain("Match Reward", fixtures);
            // After one loss, entering costs 50 coins.
            Assert.Contains("[_EntryItemCountText] 50", fixtures);

            // 50 coins to enter, none in the wallet: the coin pack is offered, and not paid.
            Assert.Contains("[_TextTitle] Not Enough Coins", Type("click UISeasonModeFixture.OnClickPlayButton 0", "wait 1", "screen"));
            // Buy closes the popup without crediting coins, so the wallet stays 0 and no fixture
            // is marked as playing (-1).
            Assert.DoesNotContain("Not Enough Coins", Type("press BtnBuy", "wait 2", "screen"));
            Assert.Equal(0, ProfileManager.Instance.GetCurrGrindCurrencyCnt());
            Assert.Equal(-1, OfflineModeProfileData.Instance.GetCurrentPlayingMatchIndex(OfflineModeProfileData.ProfileDataFor.eForSeasonMode));
        }

        [Fact]
        public void ChangingTeamCostsItsCoinsAndTheSeasonStartsAgainWithTheNewTeam()
        {
            Join();
            Type("click ProfileManager.AddGrindCurrencyLocally 50", "press _ChangeTeamButton", "wait 1");
            Assert.Contains("[_TextBody] Changing your team restarts the season. Continue?", Type("screen"));
            // 100 coins to change, 50 in the wallet: the unpaid coin pack, then the change is cancelled.
            Assert.Contains("[_TextTitle] Not Enough Coins", Type("press BtnConfirm", "wait 1", "screen"));
            Type("press BtnClose", "wait 1", "press BtnCancel", "wait 1");
            Assert.Equal(1, Progress._CurrentUserTeamID);

            // 50 left from before plus 100 added makes 150. The change costs 100, leaving the 50
            // asserted next.
            Type("click ProfileManager.AddGrindCurrencyLocally 100", "press _ChangeTeamButton", "wait 1");
            Assert.Contains("[_TextGrindCurrency] 50", Type("press BtnConfirm", "wait 2", "screen"));
            // A paid change clears the team, so the season starts over from the team selection.
            Assert.Equal(-1, Progress._CurrentUserTeamID);
            // Leaving the team selection unchosen: the Season tab asks for a team again.
            Type("press BtnBack", "wait 1", "press BtnPremierLeague", "wait 1", "press MyTeamNext", "press MyTeamNext");
            string fixtures = Type("press BtnSeasonNext", "wait 1", "screen");
            Assert.Contains("[_MyTeamName] England", fixtures);
            Assert.Contains("[_OpponentTeamNameText] India", fixtures);
            Assert.Equal(3, OfflineModeProfileData.Instance.GetIPLTeamId());
        }

        [Fact]
        public void TheLastFixtureWonEndsTheSeasonWithTheCongratulationAndTheTrophy()
        {
            Join();
            // Before the season is won, the profile shows the trophy as locked.
            Assert.Contains("[_UnlockText] Unlock", Type("press BtnProfile", "wait 1", "screen"));
            Type("press btn_ok", "wait 1");
            // As the last fixture's win leaves the season: past the last fixture, its reward pending.
            SeasonModePBData progress = Progress;
            // Seven fixtures take indices 0 to 6, so 7 is one past the last.
            progress._LastUnlockMacthIndex = 7;
            StaticGameData.Instance.GetSeasonModeData().SaveSeasonModePbData(progress);
            OfflineModeProfileData.Instance.SetRewardPendingStatus("901,905", "600,120", false, true);

            Type("press BtnHome", "wait 1", "press BtnPremierLeague", "wait 1", "press BtnClaim");
            string end = Type("wait 8", "screen");
            Assert.Contains("[_WonMsgText] You won the season!", end);
            // Claiming the pending end-of-season reward credits its 600 coins.
            Assert.Contains("[_TextGrindCurrency] 600", end);
            Assert.Contains("[_WinnerText] Winner", Type("press btn_ok", "wait 1", "press BtnProfile", "wait 1", "screen"));
        }

        [Fact]
        public void AfterARestartTheSeasonResumesWhereItWas()
        {
            Join("press MyTeamNext");
            Play(0);
            Ball(false);
            Type("click UIQuickPlayModeBatsmanSelection.OnContinue", "wait 1", "click UIQuickPlayModeScoreBoard.OnContinue");
            // The restart comes mid-match, after one ball.
            Assert.True(RunUntil(() => Game.pCurrGamePlayState == GamePlayState.STATE_WAIT_FOR_USER_INPUT, 20f));
            Restart();
            BootToHome();

            string fixtures = Type("press BtnPremierLeague", "wait 1", "screen");
            Assert.Contains("[_MyTeamName] Australia", fixtures);
            // A fixture already under way shows Continue instead of Play.
            Assert.Contains("[_PlayButtonText] Continue", fixtures);
            // The fixture goes on from its first ball, against India.
            Type("click UISeasonModeFixture.OnClickPlayButton 0");
            Assert.True(RunUntil(() => Object.FindObjectOfType<UIBatsmanSelectionTableRow>() != null, 60f));
            string match = Type("wait 1", "click UIQuickPlayModeBatsmanSelection.OnContinue", "wait 1", "screen");
            // The ball bowled before the restart still counts: 0 runs, 0.1 of 1 overs.
            Assert.Contains("[_TargetInfoTxt] 0/0 in 0.1 of 1 overs", match);
            Assert.Contains("[_BowllingNameTxt] India", match);
            Type("click UIQuickPlayModeScoreBoard.OnContinue");
            Assert.True(RunUntil(() => Game.pCurrGamePlayState == GamePlayState.STATE_WAIT_FOR_USER_INPUT, 20f));
        }
    }
}
