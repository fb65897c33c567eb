using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Chooses the batsman's shot for a swipe. The swipe angle picks a zone of the field; within the
/// zone the first shot that fits the ball's length (where it pitched), the swipe (a long swipe
/// plays the aggressive shot), and the ball's pace (spin or pace) is played. The ball's position at
/// the swipe, against its speed, gives the timing, and the timing gives the power of the hit.
///
/// Angles are in degrees, 0 = a straight swipe up, growing clockwise toward the off side of a
/// right-hander, so 90 is square on the off side, 180 a swipe down and 270 square on the leg side.
/// The batting script hands in angles already in this frame (mirrored for a left-hander).
/// Shot names are the batsman's animation names (CoreBattingScript.currAnimationName), which the
/// rest of the game also uses as shot names (GamePlayParams._PerShotData, the keeper, commentary).
/// </summary>
[CreateAssetMenu(fileName = "ShotSelectionData", menuName = "ShotSelectionData")]
public class ShotSelectionData : ScriptableObject
{
    public enum BatsManType
    {
        NORMAL
    }

    /// <summary>
    /// The names are the labels BattingTimingDisplay shows.
    /// </summary>
    public enum Timing
    {
        MISSED,
        VERY_EARLY,
        EARLY,
        GOOD,
        LATE,
        VERY_LATE,
        PERFECT
    }

    public enum BallLength
    {
        ANY,
        FULL,
        GOOD,
        SHORT
    }

    public enum SwipeLength
    {
        ANY,
        SHORT,
        LONG
    }

    public enum BallPace
    {
        ANY,
        SPIN,
        PACE
    }

    [Serializable]
    public class Shot
    {
        public string _Name;
        public BallLength _Length;
        public SwipeLength _Swipe;
        public BallPace _Pace;

        public Shot()
        {
        }

        public Shot(string aName, BallLength aLength, SwipeLength aSwipe, BallPace aPace)
        {
            _Name = aName;
            _Length = aLength;
            _Swipe = aSwipe;
            _Pace = aPace;
        }

        public bool Fits(BallLength aLength, SwipeLength aSwipe, BallPace aPace)
        {
            return (_Length == BallLength.ANY || _Length == aLength)
                && (_Swipe == SwipeLength.ANY || _Swipe == aSwipe)
                && (_Pace == BallPace.ANY || _Pace == aPace);
        }
    }

    /// <summary>
    /// A range of swipe angles, from _FromAngle up to but not including _ToAngle; a zone whose
    /// _FromAngle is larger than its _ToAngle wraps through 0. Its shots are tried in list order.
    /// </summary>
    [Serializable]
    public class Zone
    {
        public string _Name;
        public float _FromAngle;
        public float _ToAngle;
        public List<Shot> _Shots = new List<Shot>();

        public Zone()
        {
        }

        public Zone(string aName, float aFromAngle, float aToAngle, params Shot[] aShots)
        {
            _Name = aName;
            _FromAngle = aFromAngle;
            _ToAngle = aToAngle;
            _Shots = new List<Shot>(aShots);
        }

        public bool Contains(float aAngle)
        {
            if (_FromAngle <= _ToAngle)
            {
                return aAngle >= _FromAngle && aAngle < _ToAngle;
            }
            return aAngle >= _FromAngle || aAngle < _ToAngle;
        }
    }

    /// <summary>
    /// The batting script's mark for "no shot chosen": it then lets the ball go (a leave).
    /// </summary>
    public const string NO_SHOT = " ";

    [SerializeField]
    private List<Zone> _Zones = CreateDefaultZones();

    [Header("Ball length, from the z where the ball pitched (the batsman is at negative z)")]
    [Tooltip("A ball pitching at or below this z is full")]
    [SerializeField]
    private float _FullLengthMaxZ = -7f;
    [Tooltip("A ball pitching at or above this z is short")]
    [SerializeField]
    private float _ShortLengthMinZ = -3.5f;
    [Tooltip("A delivery at or below this speed counts as spin")]
    [SerializeField]
    private float _SpinMaxBallSpeed = 22f;

    [Header("Timing")]
    [Tooltip("z where the bat meets the ball")]
    [SerializeField]
    private float _ContactZ = -8.5f;
    [Tooltip("Seconds the ball should still need to reach the bat when the swipe is made")]
    [SerializeField]
    private float _PerfectLeadTime = 0.25f;
    [SerializeField]
    private float _PerfectWindow = 0.04f;
    [SerializeField]
    private float _GoodWindow = 0.08f;
    [SerializeField]
    private float _EarlyLateWindow = 0.16f;
    [Tooltip("Power of the hit for each timing, in the order of the Timing values")]
    [SerializeField]
    private float[] _TimingPower = new float[] { 0.1f, 0.35f, 0.6f, 0.85f, 0.6f, 0.35f, 1f };

    private static Action<Zone> sShotSelectedCallBack;

    private string mLastPlayedShotName = string.Empty;
    private string mLastSwipeRegionName = string.Empty;
    private Timing mLastTiming = Timing.MISSED;
    private bool mHasPlayedShot;
    private string mTutorialShotName = string.Empty;
    private string mExpectedRegionName = string.Empty;

    public string pLastPlayedShotName
    {
        get { return mLastPlayedShotName; }
    }

    public string pLastPlayedShotTimingInString
    {
        get { return mHasPlayedShot ? mLastTiming.ToString() : string.Empty; }
    }

    public string pLastSwipeRegionName
    {
        get { return mLastSwipeRegionName; }
    }

    /// <summary>
    /// The callback gets the zone of every shot chosen, until it is unregistered.
    /// </summary>
    public static void RegisterShotSelctedCallBack(Action<Zone> aCallBack)
    {
        sShotSelectedCallBack += aCallBack;
    }

    public static void UnRegisterShotSelctedCallBack(Action<Zone> aCallBack)
    {
        sShotSelectedCallBack -= aCallBack;
    }

    /// <summary>
    /// Starts a match: the asset outlives scenes, so the last shot and any tutorial shot of an
    /// earlier match are forgotten. Data left without zones gets the default zones.
    /// </summary>
    public void Init()
    {
        if (_Zones == null || _Zones.Count == 0)
        {
            _Zones = CreateDefaultZones();
        }
        mLastPlayedShotName = string.Empty;
        mLastSwipeRegionName = string.Empty;
        mLastTiming = Timing.MISSED;
        mHasPlayedShot = false;
        mTutorialShotName = string.Empty;
        mExpectedRegionName = string.Empty;
    }

    /// <summary>
    /// The next shot is aShotName whatever the swipe, and only a swipe into the zone named
    /// aRegionName counts (DidSwipeInExpectedRegion). Both hold for one shot.
    /// </summary>
    public void SetTutorialShot(string aShotName, string aRegionName)
    {
        mTutorialShotName = aShotName ?? string.Empty;
        mExpectedRegionName = aRegionName ?? string.Empty;
    }

    /// <summary>
    /// aSwipeAngle is the swipe as the input gives it, from -180 to 180 (negative to the left).
    /// True when no region is expected, or when the swipe falls in the expected zone.
    /// </summary>
    public bool DidSwipeInExpectedRegion(float aSwipeAngle, bool aIsLefty)
    {
        if (string.IsNullOrEmpty(mExpectedRegionName))
        {
            return true;
        }
        Zone lZone = FindZone(ToShotAngle(aSwipeAngle, aIsLefty));
        return lZone != null && string.CompareOrdinal(lZone._Name, mExpectedRegionName) == 0;
    }

    /// <summary>
    /// Chooses the shot for a swipe at aSwipeAngle (0 to 360, see the class notes). aSwipeDistance
    /// is 1 for a long swipe (0 or -1 otherwise), aBallPitchZ where the ball pitched, aBallSpeed its
    /// speed and aBallZ where it is now. A ball that has already touched the bat makes the stroke
    /// late at best. aTimingVariance gets the power of the hit for the timing. Every batsman is
    /// NORMAL, so aBatsManType does not change the choice. Returns the shot's animation name, or
    /// NO_SHOT when the zone has no shot for this ball.
    /// </summary>
    public string GetShot(float aSwipeAngle, int aSwipeDistance, float aBallPitchZ, float aBallSpeed, float aBallZ,
                          BatsManType aBatsManType, bool aIsBatCollided, out float aTimingVariance)
    {
        float lAngle = NormaliseAngle(aSwipeAngle);
        Zone lZone = FindZone(lAngle);

        string lShotName = NO_SHOT;
        if (!string.IsNullOrEmpty(mTutorialShotName))
        {
            lShotName = mTutorialShotName;
        }
        else if (lZone != null)
        {
            BallLength lLength = GetBallLength(aBallPitchZ);
            SwipeLength lSwipe = (aSwipeDistance == 1) ? SwipeLength.LONG : SwipeLength.SHORT;
            BallPace lPace = (aBallSpeed <= _SpinMaxBallSpeed) ? BallPace.SPIN : BallPace.PACE;
            for (int i = 0; i < lZone._Shots.Count; i++)
            {
                if (lZone._Shots[i].Fits(lLength, lSwipe, lPace))
                {
                    lShotName = lZone._Shots[i]._Name;
                    break;
                }
            }
        }
        // The tutorial shot and its region hold for this one shot.
        mTutorialShotName = string.Empty;
        mExpectedRegionName = string.Empty;

        Timing lTiming = JudgeTiming(aBallZ, aBallSpeed);
        if (aIsBatCollided && lTiming != Timing.LATE && lTiming != Timing.VERY_LATE && lTiming != Timing.MISSED)
        {
            lTiming = Timing.LATE;
        }

        mLastPlayedShotName = lShotName;
        mLastSwipeRegionName = (lZone != null) ? lZone._Name : string.Empty;
        mLastTiming = lTiming;
        mHasPlayedShot = true;
        aTimingVariance = GetTimingPower(lTiming);

        if (lZone != null && sShotSelectedCallBack != null)
        {
            sShotSelectedCallBack(lZone);
        }
        return lShotName;
    }

    /// <summary>
    /// The timing to show for the stroke: the timing judged at the swipe of the last shot chosen,
    /// when the bat met the ball; MISSED when it did not or when no shot has been chosen. aBallZ is
    /// where the ball is when asked; the timing was fixed at the swipe, so it does not change it.
    /// </summary>
    public Timing GetInputTiming(float aBallZ, bool aIsBatCollided)
    {
        if (!aIsBatCollided || !mHasPlayedShot)
        {
            return Timing.MISSED;
        }
        return mLastTiming;
    }

    private Timing JudgeTiming(float aBallZ, float aBallSpeed)
    {
        // Seconds the ball still needs to reach the bat; a ball past the bat cannot be played.
        float lLeadTime = (aBallZ - _ContactZ) / Mathf.Max(aBallSpeed, 1f);
        if (lLeadTime <= 0f)
        {
            return Timing.MISSED;
        }

        float lOffset = lLeadTime - _PerfectLeadTime;
        float lDistance = Mathf.Abs(lOffset);
        if (lDistance <= _PerfectWindow)
        {
            return Timing.PERFECT;
        }
        if (lDistance <= _GoodWindow)
        {
            return Timing.GOOD;
        }
        if (lDistance <= _EarlyLateWindow)
        {
            return (lOffset > 0f) ? Timing.EARLY : Timing.LATE;
        }
        return (lOffset > 0f) ? Timing.VERY_EARLY : Timing.VERY_LATE;
    }

    private float GetTimingPower(Timing aTiming)
    {
        int lIndex = (int)aTiming;
        if (_TimingPower == null || lIndex >= _TimingPower.Length)
        {
            return 1f;
        }
        return _TimingPower[lIndex];
    }

    private BallLength GetBallLength(float aBallPitchZ)
    {
        if (aBallPitchZ <= _FullLengthMaxZ)
        {
            return BallLength.FULL;
        }
        if (aBallPitchZ >= _ShortLengthMinZ)
        {
            return BallLength.SHORT;
        }
        return BallLength.GOOD;
    }

    private Zone FindZone(float aAngle)
    {
        for (int i = 0; i < _Zones.Count; i++)
        {
            if (_Zones[i].Contains(aAngle))
            {
                return _Zones[i];
            }
        }
        return null;
    }

    private static float NormaliseAngle(float aAngle)
    {
        float lAngle = aAngle % 360f;
        if (lAngle < 0f)
        {
            lAngle += 360f;
        }
        return lAngle;
    }

    /// <summary>
    /// Turns an input angle (-180 to 180, negative to the left) into this data's frame, the way the
    /// batting script does before GetShot: negative angles go round to 180..360, and a left-hander's
    /// swipe is mirrored.
    /// </summary>
    private static float ToShotAngle(float aSwipeAngle, bool aIsLefty)
    {
        float lAngle = NormaliseAngle(aSwipeAngle);
        if (aIsLefty)
        {
            lAngle = NormaliseAngle(360f - lAngle);
        }
        return lAngle;
    }

    private static List<Zone> CreateDefaultZones()
    {
        return new List<Zone>
        {
            new Zone("Straight", 340f, 20f,
                new Shot("charge_straight_drive", BallLength.ANY, SwipeLength.LONG, BallPace.ANY),
                new Shot("straightdriveBF", BallLength.SHORT, SwipeLength.ANY, BallPace.ANY),
                new Shot("straightdrive", BallLength.ANY, SwipeLength.ANY, BallPace.ANY)),
            new Zone("MidOff", 20f, 45f,
                new Shot("charge_off_drive", BallLength.ANY, SwipeLength.LONG, BallPace.ANY),
                new Shot("offdriveBF", BallLength.SHORT, SwipeLength.ANY, BallPace.ANY),
                new Shot("offdrive", BallLength.ANY, SwipeLength.ANY, BallPace.ANY)),
            new Zone("Cover", 45f, 70f,
                new Shot("chargecoverdrive", BallLength.ANY, SwipeLength.LONG, BallPace.ANY),
                new Shot("coverdriveBF", BallLength.SHORT, SwipeLength.ANY, BallPace.ANY),
                new Shot("coverdrive", BallLength.ANY, SwipeLength.ANY, BallPace.ANY)),
            new Zone("Point", 70f, 92f,
                new Shot("squarecut", BallLength.ANY, SwipeLength.LONG, BallPace.ANY),
                new Shot("squaredrive", BallLength.FULL, SwipeLength.ANY, BallPace.ANY),
                new Shot("normal_square_cut", BallLength.ANY, SwipeLength.ANY, BallPace.ANY)),
            new Zone("ThirdMan", 92f, 165f,
                new Shot("uppercut", BallLength.SHORT, SwipeLength.LONG, BallPace.ANY),
                new Shot("slogreversesweep", BallLength.FULL, SwipeLength.LONG, BallPace.SPIN),
                new Shot("reversesweep", BallLength.FULL, SwipeLength.ANY, BallPace.SPIN),
                new Shot("latecut", BallLength.ANY, SwipeLength.ANY, BallPace.ANY)),
            new Zone("Defence", 165f, 195f,
                new Shot("defenceBF", BallLength.SHORT, SwipeLength.ANY, BallPace.ANY),
                new Shot("defence", BallLength.ANY, SwipeLength.ANY, BallPace.ANY)),
            new Zone("FineLeg", 195f, 265f,
                new Shot("hook", BallLength.SHORT, SwipeLength.LONG, BallPace.ANY),
                new Shot("scoop", BallLength.FULL, SwipeLength.LONG, BallPace.PACE),
                new Shot("paddlesweep", BallLength.FULL, SwipeLength.ANY, BallPace.SPIN),
                new Shot("legglanceBF", BallLength.SHORT, SwipeLength.ANY, BallPace.ANY),
                new Shot("legglance", BallLength.ANY, SwipeLength.ANY, BallPace.ANY)),
            new Zone("SquareLeg", 265f, 290f,
                new Shot("charge_sloghook2", BallLength.SHORT, SwipeLength.LONG, BallPace.ANY),
                new Shot("charge_slog_hook", BallLength.GOOD, SwipeLength.LONG, BallPace.ANY),
                new Shot("slog_sweep", BallLength.FULL, SwipeLength.LONG, BallPace.SPIN),
                new Shot("slog_pull", BallLength.ANY, SwipeLength.LONG, BallPace.ANY),
                new Shot("sweep", BallLength.FULL, SwipeLength.ANY, BallPace.SPIN),
                new Shot("pullshot", BallLength.SHORT, SwipeLength.ANY, BallPace.ANY),
                new Shot("normalBFflick", BallLength.GOOD, SwipeLength.ANY, BallPace.ANY),
                new Shot("normalFFflick", BallLength.ANY, SwipeLength.ANY, BallPace.ANY)),
            new Zone("MidOn", 290f, 340f,
                new Shot("helicopter", BallLength.FULL, SwipeLength.LONG, BallPace.PACE),
                new Shot("charge_ondrive", BallLength.ANY, SwipeLength.LONG, BallPace.ANY),
                new Shot("ondriveBF", BallLength.SHORT, SwipeLength.ANY, BallPace.ANY),
                new Shot("ondrive", BallLength.ANY, SwipeLength.ANY, BallPace.ANY))
        };
    }
}
