/*
 * Asset of fielding presets keyed by bowler type and batsman hand, each holding text variations of
 * nine fielder positions. Init must run first to parse every variation into Vector3s. LoadPosition
 * then copies a random variation of the first matching preset into _FielderPositions and counts
 * fielders per side, while LoadPositionForFtue copies a chosen variation without counting.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "FieldPreset", menuName = "FieldPresetData")]
public class FieldPresetData : ScriptableObject
{
    public enum BowlerType
    {
        OFFSPIN,
        LEFGSPIN,
        FAST,
        MEDIUM,
        POWERPLAY,
        FTUE
    };

    public enum PresetType
    {
        NORMAL,
        ATTACK,
        DEFEND
    }

    public enum Hand
    {
        LEFT,
        RIGHT
    }

    [System.Serializable]
    public class Preset
    {
        public string _Name;
        public BowlerType _BowlerType;
        public PresetType _PresetType;
        public Hand _BatsmanHand;
        public string[] _Values;
        public Vector3[][] _PositionValues;
    }

    public Preset[] _PresetList;
    [HideInInspector]
    public Vector3[] _FielderPositions = new Vector3[9];
    /// <summary>
    /// Static, so these counts are shared by every asset and reflect the latest LoadPosition call.
    /// </summary>
    public static int _LegSideFielderCount;
    public static int _OffSideFielderCount;

	public void Init()
    {
        for (int i = 0; i < _PresetList.Length; i++)
        {
            var p = _PresetList[i];

            int n = p._Values.Length;
            p._PositionValues = new Vector3[n][];

            for (int j = 0; j < n; j++)
            {
                // Each string needs at least 18 comma-separated integers read as x,z pairs:
                // "1,2,3,4,..." puts fielder 0 at (1,0,2) and fielder 1 at (3,0,4); fewer or
                // non-integer entries throw.
                string[] arr = p._Values[j].Split(',');

                int k = 0;
                p._PositionValues[j] = new Vector3[9];
                for (int m = 0; m < 9; m++)
                {
                    p._PositionValues[j][m] = new Vector3(int.Parse(arr[k]), 0, int.Parse(arr[k + 1]));
                    k += 2;
                }
            }
        }
    }

    public void LoadPosition(BowlerType aBowlerType, Hand aBatsmanhand)
    {
        _LegSideFielderCount = 0;
        _OffSideFielderCount = 0;
        for (int i = 0; i < _PresetList.Length; i++)
        {
            if ((_PresetList[i]._BowlerType == aBowlerType) && (_PresetList[i]._BatsmanHand == aBatsmanhand))
            {
                int rand = Random.Range(0, _PresetList[i]._Values.Length);
                for (int j = 0; j < 9; j++)
                {
                    _FielderPositions[j] = _PresetList[i]._PositionValues[rand][j];

                    // An x below 0 counts as leg side and an x above 2 as off side; x from 0 to 2
                    // counts in neither.
                    if (_FielderPositions[j].x < 0)
                    {
                        _LegSideFielderCount++;
                    }
                    else if (_FielderPositions[j].x > 2)
                    {
                        _OffSideFielderCount++;
                    }
                }
                // Only the first match is used; with none, _FielderPositions keeps its old values
                // and both counts stay 0.
                break;
            }
        }

        if (aBatsmanhand == Hand.LEFT)
        {
            int sc = _LegSideFielderCount;
            _LegSideFielderCount = _OffSideFielderCount;
            _OffSideFielderCount = sc;
        }
    }

    /// <summary>
    /// Picks the variation by index (the first one when none is given) instead of at random. Init
    /// must have run first.
    /// </summary>
    public void LoadPositionForFtue(int aPresetId, int aWhichVariation = 0)
    {
        for (int j = 0; j < 9; j++)
        {
            _FielderPositions[j] = _PresetList[aPresetId]._PositionValues[aWhichVariation][j];
        }
    }
}
