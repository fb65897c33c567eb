// Quick Play: from Home through the team selection and the target screen to the match, ball by ball with the batting core
// loop (shot, timing, runs, catches), over by over, to the result, a restart, a forfeit and Home. The seeds fix the
// bowlers and their deliveries.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class QuickPlayTests : GameTestBase
    {
        private static GamePlaySeasonMode Game
        {
            get { return Object.FindObjectOfType<GamePlaySeasonMode>(); }
        }

        private static ScoreCard Score
        {
            get { return Game.pScoreCardData; }
        }

        /// <summary>From Home to the first ball of a quick match of India against England, 2 overs, easy, by day.</summary>
        private void StartMatch(int seed)
        {
            BootToHome();
            Random.InitState(seed);
            Type("press controller", "press BtnQuickPlay", "wait 1", "press OppTeamNext", "press BtnNext");
            Assert.True(RunUntil(() => Object.FindObjectOfType<UIBatsmanSelectionTableRow>() != null, 60f), "no batsman selection");
            Type("wait 1", "click UIQuickPlayModeBatsmanSelection.OnContinue");
            Assert.True(RunUntil(() => Game.pCurrGamePlayState == GamePlayState.STATE_WAIT_FOR_USER_INPUT, 20f));
        }

        /// <summary>
        /// One ball: the bowl tap; for a shot the stick up when the ball is lead seconds from the bat (a quarter of a
        /// second is perfect timing), then up again to run; then until the ball's result is applied.
        /// </summary>
        private void Ball(bool shot, float lead = 0.25f, bool loft = false)
        {
            int balls = Score.pSavedBallList.Count;
            Type("click UIQuickPlayModeHud.OnBowl", "click UIQuickPlayModeHud.OnLoft " + loft);
            Transform ball = GameObject.Find("ballPhysicsObj").transform;
            CoreEngineInterfaceScript engine = Object.FindObjectOfType<CoreEngineInterfaceScript>();
            Assert.True(RunUntil(() => engine.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE
                && ball.position.z < 12f, 10f), "the ball was not bowled");
            if (shot)
            {
                CoreBowlingScript bowling = engine.CoreBowlingObj.GetComponent<CoreBowlingScript>();
                float speed = bowling.getThrowBallParams(bowling.pCurrBallType).Magnitude;
                RunUntil(() => ball.position.z < -8.5f + lead * speed, 5f);
                Type("axis Vertical 1", "wait 0.1", "axis Vertical 0", "wait 0.5", "axis Vertical 1", "wait 0.1", "axis Vertical 0");
            }
            Assert.True(RunUntil(() => Signs() && (Game == null || Game.pCurrGamePlayState == GamePlayState.STATE_GAME_OVER
                || Score.pSavedBallList.Count > balls), 30f));
            Type("wait 2");
        }

        /// <summary>The signs shown during the ball (the timing, the umpire's call), as a person sees them come and go.</summary>
        private readonly System.Collections.Generic.HashSet<string> mSigns = new System.Collections.Generic.HashSet<string>();

        private bool Signs()
        {
            foreach (SpriteRenderer sign in Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.enabled && r.sprite != null))
            {
                mSigns.Add(sign.sprite.name);
            }
            return true;
        }

        /// <summary>Past the screens a ball's result brings (the next batsman, the scoreboard) to the next ball.</summary>
        private void NextBall()
        {
            Type("click UIQuickPlayModeBatsmanSelection.OnContinue", "wait 1", "click UIQuickPlayModeScoreBoard.OnContinue");
            Assert.True(RunUntil(() => Game.pCurrGamePlayState == GamePlayState.STATE_WAIT_FOR_USER_INPUT, 30f));
        }

        [Fact]
        public void TheTeamOversDifficultyAndNightChosenOnHomeSetTheChaseAndItsStadium()
        {
            BootToHome();
            string selection = Type("press controller", "press BtnQuickPlay", "wait 1", "screen");
            Assert.Contains("[_OverOption2Txt] 5 Overs", selection);
            Assert.Contains("[currentText] AUS", selection);
            Type("press OppTeamNext", "press Overs5", "press Hard", "press Night", "press BtnNext", "wait 1");

            string target = Type("screen");
            int runs = PlayerPrefsPlus.GetInt("KEY_TARGET_SCORE", 0);
            Assert.InRange(runs, 30, 39);
            Assert.Contains("[_Target] Target: " + runs + " runs in 5 overs", target);
            Assert.Contains("[_timeOfDay] Night", target);
            Assert.Contains("[_oppTeam] England", target);
            Assert.Equal(5, PlayerPrefsPlus.GetInt("KEY_OVERS", 0));
            Assert.True(PlayerPrefsPlus.GetBool("KEY_MODE", false));
            // The selected teams are read from the table their ids are checked against.
            Assert.Equal(StaticGameData.Instance.GetQuickPlayTeamInfo().Keys, StaticGameData.Instance.GetTeamIds(GameMode.QuickPlay));

            Assert.True(RunUntil(() => Object.FindObjectOfType<UIBatsmanSelectionTableRow>() != null, 60f));
            Type("wait 1", "click UIQuickPlayModeBatsmanSelection.OnContinue", "wait 3");
            Assert.True(SceneManager.GetSceneByName("Sharjah_Stadium_Night").isLoaded);
            Assert.Contains("[_TextTargetScore] Need " + runs + " runs in 30 Balls", Type("screen"));
            Assert.Single(Object.FindObjectOfType<GameManager>().GetComponents<AudioEventsReceiver>());
            Assert.EndsWith("_NoShadow", GameObject.Find("ballPhysicsObj").GetComponent<MeshRenderer>().material.shader.name);
        }

        [Fact]
        public void APerfectlyTimedShotReachesTheBatGoesForFourAndIsReplayed()
        {
            StartMatch(4);
            Ball(true);

            string after = Type("screen");
            Assert.Equal(4, (int)Score.pScore.Run);
            Assert.Contains("[_TextTeamScore] 4/0", after);
            Assert.Contains("[_TextTeamOver] (0.1", after);
            Assert.Contains("[Text] 4", after);
            Assert.Contains("perfectSprite", mSigns);
            // During the umpire's four call the head-root camera mount stands at its fixed place.
            Transform mount = GameObject.FindGameObjectWithTag("HeadRoot_Out_Left").transform;
            Assert.True(RunUntil(() => mount.position == new Vector3(-12, 3, 0.5f), 5f));
            // The commentator has said a line of the commentary asset.
            CommentaryData.COMMENTARY_EVENT line;
            Assert.Contains(Object.FindObjectsOfType<AudioSource>(), s => s.clip != null && System.Enum.TryParse(s.clip.name, out line));
            // The boundary is shown again: the ball is bowled and hit once more.
            Assert.True(RunUntil(() => Type("screen").Contains("[replayTxt] REPLAY"), 10f));
            Assert.True(RunUntil(() => Game.pCurrGamePlayState == GamePlayState.STATE_WAIT_FOR_USER_INPUT, 30f));
            Assert.Equal(4, (int)Score.pScore.Run);
        }

        [Fact]
        public void ACatchTakesAWicketAndTheNextBatsmanComesIn()
        {
            StartMatch(1);
            Ball(true, 0.4f, true);
            NextBall();
            string striker = Score.pBattingLineup._BatsManOnStrike.AssignedCricketer._Name;
            Ball(true, 0.4f, true);

            string after = Type("screen");
            Assert.Equal(1, (int)Score.pScore.Wicket);
            Assert.Contains("[_TextTeamScore] 1/1", after);
            Assert.Contains("[Text] W", after);
            Assert.Contains("[_HeaderText] NEXT BATSMAN", after);
            NextBall();
            Assert.NotEqual(striker, Score.pBattingLineup._BatsManOnStrike.AssignedCricketer._Name);
            Assert.True(Score.pBattingLineup._ListBatsMan.Single(b => b.AssignedCricketer._Name == striker).IsOut);

            // At the over's end the scorecard lists him, out, with the fall of his wicket.
            for (int i = 0; i < 4; i++)
            {
                Ball(false);
                if (i < 3)
                {
                    NextBall();
                }
            }
            string board = Type("wait 3", "screen");
            Assert.Contains("[_Name] " + striker, board);
            Assert.Contains("[_FallOfWicket] 1/1", board);
            NextBall();
        }

        [Fact]
        public void AnOverEndsWithTheScoreboardAndANewBowler()
        {
            StartMatch(3);
            string bowler = Score.pBowlingLineup.GetAssignedCricketerForCurrBowler()._Name;
            for (int i = 0; i < 6; i++)
            {
                Ball(false);
                if (i < 5)
                {
                    NextBall();
                }
            }

            string board = Type("wait 3", "screen");
            Assert.Contains("[_HeaderText] Scorecard", board);
            Assert.Contains("[_TargetInfoTxt] 0/0 in 1.0 of 2 overs", board);
            NextBall();
            Assert.NotEqual(bowler, Score.pBowlingLineup.GetAssignedCricketerForCurrBowler()._Name);
            Assert.Contains("[_TextBowlerName] " + Score.pBowlingLineup.GetAssignedCricketerForCurrBowler()._Name, Type("screen"));
        }

        [Fact]
        public void TheInningsEndsLostShortOfTheTargetThenRestartPlaysAgainAndExitGoesHome()
        {
            StartMatch(3);
            for (int i = 0; i < 12; i++)
            {
                Ball(false);
                if (i < 11)
                {
                    NextBall();
                }
            }

            int target = PlayerPrefsPlus.GetInt("KEY_TARGET_SCORE", 0);
            Assert.True(RunUntil(() => Type("screen").Contains("[_InfoTxt] Lost by " + target + " runs"), 20f));
            Assert.Equal(GameResult.LOST, Game.pResult);

            Type("click UIQuickPlayModeScoreBoard.OnRestart");
            Assert.True(RunUntil(() => Object.FindObjectOfType<UIBatsmanSelectionTableRow>() != null, 60f), "no restart");
            Type("wait 1", "click UIQuickPlayModeBatsmanSelection.OnContinue", "wait 3");
            Assert.Contains("[_TextTeamScore] 0/0", Type("screen"));

            Type("click UIQuickPlayModeHud.OnPause True", "wait 1", "click PausePopup.ButtonClick 4", "wait 1", "click UiDialog.ButtonClick 3");
            Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Home", 30f));
        }

        [Fact]
        public void PauseSwitchTheCameraResumeThenForfeitLoses()
        {
            StartMatch(3);
            Assert.Contains("[_TextTitle] Paused", Type("click UIQuickPlayModeHud.OnPause True", "wait 1", "screen"));
            CoreEngineInterfaceScript engine = Object.FindObjectOfType<CoreEngineInterfaceScript>();
            Assert.True(engine.CEI_getPauseStatus());
            Type("click PausePopup.ButtonClick 0", "click UIQuickPlayModeHud.OnSwitchcameraClicked True", "wait 1");
            Assert.False(engine.CEI_getPauseStatus());
            Assert.True(PlayerPrefsPlus.GetBool("KEY_CAMERA_VIEW", false));
            Assert.False(VRManager.pVRManagerInstance.isHelmet);

            Type("click UIQuickPlayModeHud.OnPause True", "wait 1", "click PausePopup.ButtonClick 5", "wait 1");
            Assert.Contains("[_TextTitle] Forfeit Match", Type("screen"));
            Type("click UiDialog.ButtonClick 3", "wait 3");
            Assert.Equal(GameResult.LOST, Game.pResult);
            Assert.Contains("[_FanfareLoseTitleTxt] Lost", Type("screen"));
        }

    }
}
