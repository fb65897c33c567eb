/*
 * Asset of tunable gameplay values, mostly anti-cheat obscured types, covering shot data, field
 * presets, bat power, edging, run-out z limits and the wicket camera. Per-shot entries are found
 * by exact ordinal name, with the first match winning; the three lookups return the Y factor, a
 * random clip or both, with -1 and null when no name matches.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "GamePlayData", menuName = "GamePlayData")]
public class GamePlayParams : ScriptableObject
{
    [System.Serializable]
    public class ShotParam
    {
        public string _ShotName;
        public float _YFactor;
        public AudioClip[] _SFX;
    }

    //All the parameters that might be affected by Gameplay change or Gameplay or game mode	
    public ObscuredFloat _FielderAlertDistance;
    public bool _EnableEdge;

    [Tooltip("Shot data used for Telrelia in Legenday Mode")]
    public ShotSelectionData _TelreliaShotData;
    [Tooltip("Shot data used in Other modes like Event")]
    public ShotSelectionData _OtherShotData;
    
    public FieldPresetData _LegendaryFieldPresets;
    public FieldPresetData _FieldPresets;
    /// <summary>
    /// ObscuredInt and ObscuredFloat convert implicitly from plain values, which is how these
    /// defaults are written.
    /// </summary>
    public ObscuredInt _BallsInOver = 6;
    public ObscuredFloat _GlobalBatPowerMultiplier = 1.0f;
    public ObscuredFloat _GlobalBallSpeedMultiplier = 1.0f;
    [Tooltip("How much should the bat face angle matter in shots...")]
    public ObscuredFloat _BatAngleFactor = 1f;
    public ObscuredFloat _HowMuchOfLeftIsEdge = 0.5f;
    public ObscuredFloat _HowMuchOfRightIsEdge = 0.5f;
    [Tooltip("How much of BallSpeed (Magnitute) should be applied to ball on Edgeing")]
    public ObscuredFloat _BallSpeedOnEdge = 0.5f;
    [Tooltip("Scale for the edge vector")]
    public ObscuredVector3 _OnEdgeScale = new Vector3(0.5f, 1.0f, 1.0f);

    /// <summary>
    /// The default limits mirror each other around z 0: -11.7 to -9 at the keeper end and 9 to 11.7
    /// at the non-striker end, with safe lines at -12 and 12.
    /// </summary>
    [Tooltip("if batsman's (runing at Keeper end) z value is in greater than this values and less than WicketKeeperEndThridUmpireMaxZ umpire will ask for third umpire ")]
    public ObscuredFloat _WicketKeeperEndThridUmpireMinZ = -11.7f;

    [Tooltip("if batsman's (runing at Keeper end)z value is in less than this values and greter than _WicketKeeperEndThridUmpireMinZ umpire will ask for third umpire ")]
    public ObscuredFloat _WicketKeeperEndThridUmpireMaxZ = -9f;

    [Tooltip("if batsman's (runing at non-striker end)z value is in greater than this values and less than WicketKeeperEndThridUmpireMaxZ umpire will ask for third umpire ")]
    public ObscuredFloat _NonStrikerEndThridUmpireMinZ = 9f;

    [Tooltip("if batsman's (runing at non-striker end) z value is in less than this values and greter than _WicketKeeperEndThridUmpireMinZ umpire will ask for third umpire ")]
    public ObscuredFloat _NonStrikerEndThridUmpireMaxZ = 11.7f;

    [Tooltip("If batsman's z is less than this value he is safe")]
    public ObscuredFloat _WicketKeeperEndSafeZ = -12f;

    [Tooltip("If batsman's z is greater than this value he is safe")]
    public ObscuredFloat _NonStrikerEndSafeZ = 12f;

    public ObscuredFloat _ThirdUmpireVideoReplayTime = 8;

    public ObscuredVector3 camOnWicketPos = new Vector3(-0.008f, 0.9f, -15.05f);
    public ObscuredVector3 camOnWicketRot = new Vector3(0.0f, 0.0f, 0.0f);
    /// <summary>
    /// camOnWicketFov is a plain float, while the wicket camera's position and rotation beside it
    /// are obscured.
    /// </summary>
    public float camOnWicketFov = 42;

    public List<ShotParam> _PerShotData = new List<ShotParam>();

    /// <summary>
    /// A Y factor of -1 from a listed shot can't be told apart from a missing shot.
    /// </summary>
    public float GetYfactor(string aShotname)
    {
        for (int i = 0; i < _PerShotData.Count; i++)
        {
            // CompareOrdinal is case-sensitive, so "Drive" and "drive" are different shots.
            if (string.CompareOrdinal(_PerShotData[i]._ShotName, aShotname) == 0)
            {
                return _PerShotData[i]._YFactor;
            }
        }
        return -1;
    }

    /// <summary>
    /// clip is set on every path: a random clip for a match, null when the match has no clips, and
    /// null with -1 when nothing matches.
    /// </summary>
    public float GetYfactorAndAudio(string aShotname, out AudioClip clip)
    {
        for (int i = 0; i < _PerShotData.Count; i++)
        {
            if (string.CompareOrdinal(_PerShotData[i]._ShotName, aShotname) == 0)
            {
                if (_PerShotData[i]._SFX.Length > 0)
                {
                    // Integer Random.Range excludes the top value, so with 3 clips the index is 0,
                    // 1 or 2.
                    clip = _PerShotData[i]._SFX[Random.Range(0, _PerShotData[i]._SFX.Length)];
                }
                else
                {
                    clip = null;
                }
                return _PerShotData[i]._YFactor;
            }
        }
        clip = null;
        return -1;
    }

    /// <summary>
    /// Does the same search as GetYfactorAndAudio but returns only the clip, which is null for no
    /// match or an empty clip list.
    /// </summary>
    public AudioClip GetAudioForShot(string aShotname)
    {
        for (int i = 0; i < _PerShotData.Count; i++)
        {
            if (string.CompareOrdinal(_PerShotData[i]._ShotName, aShotname) == 0)
            {
                if (_PerShotData[i]._SFX.Length > 0)
                {
                    return _PerShotData[i]._SFX[Random.Range(0, _PerShotData[i]._SFX.Length)];
                }
                else
                {
                    return null;
                }
            }
        }
        return null;
    }
}
