/*
 * Asset listing the scripted deliveries of the first-time match and the delays used after its
 * swipe and hit events. Each Data entry names a delivery type, field setting and bowler type, plus
 * a forced shot and a natural shot magnitude range. Both collections are read through getters
 * only.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This scriptable object is required to define default values for the ftue match.
/// </summary>
[CreateAssetMenu(fileName = "FTUEParamData",menuName = "FtueParams")]
public class FtueParams : ScriptableObject
{
    [System.Serializable]
    public struct ForceShotParam
    {
        public Vector3 _ForceVector;
        public string _Region;
        public string _ShotType;
        public float _Timing;
        public float _SwipeArrowRotation;
        public float _HandRotation;
    }

    [System.Serializable]
    public struct NaturalShotParam
    {
        public float _MinMagnitude;
        public float _MaxMagnitude;
    }

    [System.Serializable]
    public struct Data
    {
        public string _BallDeliveryType;
        public int _FieldSetting;
        public CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID _BowlerType;
        public ForceShotParam _ForceShotParam;
        public NaturalShotParam _NaturalShotParam;
    }

    [System.Serializable]
    public struct TimeParam
    {
        public float _AfterSpineSwipeSuccessDelay;
        public float _AfterSpineSwipeHitDelay;
        public float _AfterRunBallHitDelay;
        public float _AfterMediumFastSwipeSuccessDelay;
        public float _AfterMediumFastSwipeHitDelay;
        public float _AfterChargeSwipeSuccessDelay;
        public float _AfterPowerSwipeSuccessDelay;
    }

    /// <summary>
    /// TimeParam is a struct, so pTime_Param returns a copy and edits made to it do not reach the
    /// asset.
    /// </summary>
    [SerializeField] private TimeParam _Time_Param;

    [SerializeField]    private List<Data> _List_FTUE_Delivery;

    /// <summary>
    /// Returns the serialized list itself, so adding or removing entries through it changes this
    /// asset's list.
    /// </summary>
    public List<Data> pList_FTUE_Delivery
    {
        get { return _List_FTUE_Delivery; }
    }

    public TimeParam pTime_Param
    {
        get { return _Time_Param; }
    }

}
