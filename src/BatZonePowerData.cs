/*
 * Per batsman type: values for the middle, top, bottom, left and right zones, a middle width, a
 * power for each zone and an integer base power.
 */
using System;

[Serializable]
public class BatZonePowerData
{
    public string  _BatsmanType;
    public float _MiddleZone;
    public float _TopZone;
    public float _BottomZone;
    public float _MiddleWidth;
    public float _LeftZone;
    public float _RightZone;
    public int _BasePower;
    public float _MiddlePower;
    public float _TopPower;
    public float _BottomPower;
    public float _LeftPower;
    public float _RightPower;
}
