/// <summary>
/// Response outcomes: eSuccess, or one of seven other cases such as eNoInternet.
/// </summary>
public enum ResponseTypeEnum
{
	eSuccess,
	eNoEvents,
	eNoInternet,
	eAuthenticationFailed,
	eDataSynkFailed,
	eNotEligibleForLB,
	eServerFailed,
	eEventOver
};
