/// <summary>
/// Request kinds: home page or event landing page, numbered 0 and 1.
/// </summary>
public enum RequestTypeEnum
{
	eHomePage,
	eEventLandingPage
};
