/// <summary>
/// Reward type.
/// </summary>
[System.Serializable]
public enum RewardType
{
	/// <summary>
	/// The values are explicit, so this enum can be reordered without changing saved numbers. Those
	/// numbers differ from RewardTypeEnum, where eGrind is 2.
	/// </summary>
	GRIND_CURRENCY = 0,
	PREMIUM_CURRENCY = 1,
	ENERGY_DRINK = 2,
	HEALTH_PACK = 3
}
