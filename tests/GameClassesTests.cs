// The game's own helper classes the jobs rest on: the one-per-game components, timers and their text, the weighted bowler
// draw and the graphics quality level.
using System.Collections.Generic;
using Common;
using TimeWork;
using UnityEngine;
using Utils;
using Xunit;

namespace Game.Tests
{
    public class GameClassesTests : GameTestBase
    {
        [Fact]
        public void ASingletonIsTheFirstComponentThatWokeUntilItIsDestroyedThenTheLiveOne()
        {
            ShowToast first = new GameObject("GameData").AddComponent<ShowToast>();
            ShowToast second = new GameObject("GameData (rebuilt)").AddComponent<ShowToast>();
            // The second component does not take the place of the one already registered.
            Assert.Same(first, MonoBehaviourSingleton<ShowToast>.Instance);

            Object.Destroy(first.gameObject);
            // A step lets the destroy take effect before the instance is asked for again.
            Engine.Step();
            Assert.Same(second, MonoBehaviourSingleton<ShowToast>.Instance);

            Object.Destroy(second.gameObject);
            Engine.Step();
            // == uses UnityEngine.Object's comparison, under which a destroyed component equals
            // null; Assert.Null would check only the reference.
            Assert.True(MonoBehaviourSingleton<ShowToast>.Instance == null);
        }

        [Fact]
        public void TimerTextIsMinutesAndSecondsWithHoursFromOneHourAndNeverNegative()
        {
            // 125 s is 2:05. 3725 s is 1 h 2 min 5 s, shown with an unpadded hour.
            Assert.Equal("02:05", TimerUtility.GetFormattedTime(125));
            Assert.Equal("1:02:05", TimerUtility.GetFormattedTime(3725));
            Assert.Equal("00:00", TimerUtility.GetFormattedTime(-5));
        }

        [Fact]
        public void ATimedPropertyTurnsToOneOnceItsTimeIsUpUnlessCleared()
        {
            List<int> values = new List<int>();
            TimedProperty timer = new TimedProperty();
            timer.ValueChanged += values.Add;
            timer.Init("season_end", 10);

            Engine.Run(9.9f);
            Assert.Empty(values);
            // 9.9 s is just short of 10 s; the next 0.2 s crosses it once.
            Engine.Run(0.2f);
            Assert.Equal(new[] { 1 }, values);
            // The value is raised only once, not again as time goes on.
            Engine.Run(5f);
            Assert.Equal(new[] { 1 }, values);

            bool cleared = false;
            TimedProperty stopped = new TimedProperty();
            stopped.ValueChanged += v => cleared = true;
            stopped.Init("reward", 1);
            stopped.ClearTimerIds();
            Engine.Run(2f);
            Assert.False(cleared);
        }

        [Fact]
        public void TheWeightedDrawNeverGivesAZeroWeightAndGivesMinusOneWithNoWeights()
        {
            // A fixed seed keeps the draws repeatable; 200 draws make it all but certain both
            // weights of 30 appear.
            Random.InitState(7);
            Probability bowlers = new Probability();
            bowlers.Set(new Dictionary<int, int> { { 0, 0 }, { 1, 30 }, { 2, 30 } });
            HashSet<int> drawn = new HashSet<int>();
            for (int i = 0; i < 200; i++)
            {
                drawn.Add(bowlers.GetNextIndex());
            }
            Assert.Equal(new HashSet<int> { 1, 2 }, drawn);

            bowlers.Set(new Dictionary<int, int>());
            Assert.Equal(-1, bowlers.GetNextIndex());
        }

        [Fact]
        public void TheQualityLevelSetsTheReplayTextureSizeAndAFrameCheckStepsItDownWhenFramesAreSlow()
        {
            List<int> heard = new List<int>();
            System.Action<int> onQuality = heard.Add;
            QualitySettingHandler.OnQualityUpdated += onQuality;
            // The frame rate and the static event outlive the test, so both are put back in
            // finally.
            int targetFrameRate = Application.targetFrameRate;
            try
            {
                QualitySettingHandler.SetQualityLevel(1);
                // Level 1 gives 256 and level 4 gives 1024.
                Assert.Equal(256, QualitySettingHandler.RTLevel());
                QualitySettingHandler.SetQualityLevel(4);
                Assert.Equal(1024, QualitySettingHandler.RTLevel());
                Assert.Equal(new[] { 1, 4 }, heard);

                // Frames of 0.02 s are 50 per second: enough for 30, too slow for 90.
                Engine.Step();
                Application.targetFrameRate = 30;
                // Setting DO_CHECK runs one check against the current target; the flag reads false
                // again afterwards.
                QualitySettingHandler.DO_CHECK = true;
                // 50 frames a second meet a target of 30, so the level stays at 4.
                Assert.Equal(4, QualitySettings.GetQualityLevel());
                Application.targetFrameRate = 90;
                QualitySettingHandler.DO_CHECK = true;
                Assert.Equal(3, QualitySettings.GetQualityLevel());
                Assert.Equal(new[] { 1, 4, 3 }, heard);
                Assert.False(QualitySettingHandler.DO_CHECK);
            }
            finally
            {
                QualitySettingHandler.OnQualityUpdated -= onQuality;
                Application.targetFrameRate = targetFrameRate;
            }
        }
    }
}
