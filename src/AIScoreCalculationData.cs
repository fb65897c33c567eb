/*
 * Serializable record pairing a win-streak count with a minimum and a maximum RR value.
 */
using UnityEngine;

[System.Serializable]
public class AIScoreCalculationData
{
    public int _WinStreakCnt;
    public float _MinRR;
    public float _MaxRR;
}
