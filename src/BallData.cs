using System;

/// <summary>
/// One delivery: arm ball position, direction with magnitude, spin and swing.
/// </summary>
[Serializable]
public class BallData
{
	public string ID;
	public float ABP_X;		//Arm Ball position
	public float ABP_Y;
	public float ABP_Z;		//Along Ground Position
	public float Magnitude;
	public float DIR_X;
	public float DIR_Y;
	public float DIR_Z;
	public float Spin;
	public float Swing;
}
