/// <summary>
/// Keys of the settings saved in PlayerPrefsPlus.
/// </summary>
public static class KeyWords
{
	/// <summary>
	/// The camera view switch, saved by the match HUDs and the pause popup.
	/// </summary>
	public const string KEY_CAMERA_VIEW = "KEY_CAMERA_VIEW";
}
