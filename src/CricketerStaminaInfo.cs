/*
 * Per-rarity stamina step, giving how often it ticks and what it costs.
 */
using System;

[Serializable]
public class CricketerStaminaInfo
{
	public Cricketer.Rarity _Rarity;
	public int _StaminaIncrementalTime;            // TIME IN SECONDS
	public int _StaminaIncrementalCost;
}
