/// <summary>
/// First-time user experience steps, numbered from zero. They run from team selection and the
/// result screens through in-game tutorial prompts for spin, medium-fast, charge and power shots.
/// </summary>
public enum FTUEType
{
	eSelectTeamWelcome = 0,
	eSelectTeamContinue,
	eLeaderboardScreen,
	eOpponentScreen,
	eLoseScreen,
	eWinScreen,
	eDrawScreen,
	eWelcomeInfoLegendaryFTUE,
	eCommonInfo,
	eMinimapFieldInfo,
	/// <summary>
	/// Each ball type has its own prompts for swipe info and success, try-yourself, miss and hit.
	/// </summary>
	eSpineBallSwipeShotInfo,
	eSpineBallSwipeShotSuccess,
	eSpineBallTryYourSelfInfo,
	eSpineBallMissInfo,
	eSpineBallHitInfo,
	eRunTryInfo,
	eRunBallMissInfo,
	eRunBallHitInfo,
	eRunBallSuccessInfo,
	eChangeBowlerInfo,
	eMediumFastBallSwipeShotInfo,
	eMediumFastBallSwipeShotSuccess,
	eMediumFastBallTryYourSelfInfo,
	eMediumFastBallMissInfo,
	eMediumFastBallHitInfo,
	eChargeShotInfo,
	eChargeSwipeShotInfo,
	eChargeSwipeShotSuccess,
	ePowerShotInfo,
	ePowerSwipeShotInfo,
	ePowerSwipeShotSuccess,
	eTutorialEndLegendaryMode,
	eResultScreenInfo
};
