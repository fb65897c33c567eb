// ShotSelectionData: the batsman's shot from the swipe and the ball, the timing of the stroke, and the tutorial's forced shot.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ShotSelectionTests : GameTestBase
    {
        // A ball at z -1 coming at 30 needs 0.25 s to reach the bat (z -8.5): perfect timing. Pitching at -5 is a good length.
        private const float GoodLength = -5f;
        private const float Pace = 30f;
        private const float PerfectBallZ = -1f;

        private static ShotSelectionData NewData()
        {
            ShotSelectionData data = ScriptableObject.CreateInstance<ShotSelectionData>();
            data.Init();
            return data;
        }

        [Fact]
        public void TheSwipeAnglePicksTheZoneAndTheZonesFirstShotThatFitsTheBallAndSwipeIsPlayed()
        {
            ShotSelectionData data = NewData();
            float power;
            List<string> zones = new List<string>();
            System.Action<ShotSelectionData.Zone> onShot = z => zones.Add(z._Name);
            ShotSelectionData.RegisterShotSelctedCallBack(onShot);
            try
            {
                Assert.Equal("offdrive", data.GetShot(30f, 0, GoodLength, Pace, PerfectBallZ, ShotSelectionData.BatsManType.NORMAL, false, out power));
                Assert.Equal("MidOff", data.pLastSwipeRegionName);
                Assert.Equal("PERFECT", data.pLastPlayedShotTimingInString);
                Assert.Equal(1f, power);
                // A long swipe plays the zone's aggressive shot; a short ball its back-foot shot.
                Assert.Equal("charge_off_drive", data.GetShot(30f, 1, GoodLength, Pace, PerfectBallZ, ShotSelectionData.BatsManType.NORMAL, false, out power));
                Assert.Equal("offdriveBF", data.GetShot(30f, 0, -3f, Pace, PerfectBallZ, ShotSelectionData.BatsManType.NORMAL, false, out power));
                // A spinner's full ball swept on the leg side; the straight zone wraps through 0.
                Assert.Equal("sweep", data.GetShot(280f, 0, -8f, 18f, -4f, ShotSelectionData.BatsManType.NORMAL, false, out power));
                Assert.Equal("straightdrive", data.GetShot(350f, 0, GoodLength, Pace, PerfectBallZ, ShotSelectionData.BatsManType.NORMAL, false, out power));
                Assert.Equal(new[] { "MidOff", "MidOff", "MidOff", "SquareLeg", "Straight" }, zones);
            }
            finally
            {
                ShotSelectionData.UnRegisterShotSelctedCallBack(onShot);
            }
        }

        [Fact]
        public void TheTimingComesFromTheBallsDistanceToTheBatAndIsShownOnlyWhenTheBatMetTheBall()
        {
            ShotSelectionData data = NewData();
            float power;

            Assert.Equal(ShotSelectionData.Timing.MISSED, data.GetInputTiming(PerfectBallZ, true));
            // 0.35 s away: early, with less power than a perfect hit.
            data.GetShot(30f, 0, GoodLength, Pace, 2f, ShotSelectionData.BatsManType.NORMAL, false, out power);
            Assert.Equal(ShotSelectionData.Timing.EARLY, data.GetInputTiming(-8f, true));
            Assert.True(power < 1f);
            Assert.Equal(ShotSelectionData.Timing.MISSED, data.GetInputTiming(-8f, false));
            // A ball already past the bat cannot be timed; one that has touched the bat is late at best.
            data.GetShot(30f, 0, GoodLength, Pace, -9f, ShotSelectionData.BatsManType.NORMAL, false, out power);
            Assert.Equal("MISSED", data.pLastPlayedShotTimingInString);
            data.GetShot(30f, 0, GoodLength, Pace, PerfectBallZ, ShotSelectionData.BatsManType.NORMAL, true, out power);
            Assert.Equal("LATE", data.pLastPlayedShotTimingInString);
        }

        [Fact]
        public void ATutorialShotIsPlayedOnceAndOnlyASwipeIntoItsRegionCounts()
        {
            ShotSelectionData data = NewData();
            float power;
            data.SetTutorialShot("pullshot", "Straight");

            Assert.False(data.DidSwipeInExpectedRegion(90f, false));
            Assert.True(data.DidSwipeInExpectedRegion(-10f, false));
            Assert.Equal("pullshot", data.GetShot(30f, 0, GoodLength, Pace, PerfectBallZ, ShotSelectionData.BatsManType.NORMAL, false, out power));
            Assert.Equal("offdrive", data.GetShot(30f, 0, GoodLength, Pace, PerfectBallZ, ShotSelectionData.BatsManType.NORMAL, false, out power));
            Assert.True(data.DidSwipeInExpectedRegion(90f, false));

            // A left-hander's swipe is mirrored: to the left (-30) is his off side.
            data.SetTutorialShot("offdrive", "MidOff");
            Assert.True(data.DidSwipeInExpectedRegion(-30f, true));
            Assert.False(data.DidSwipeInExpectedRegion(-30f, false));
        }
    }
}
