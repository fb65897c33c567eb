/*
 * Counts exitSeconds down once a second on exitText and then quits the app. Before quitting it
 * opens a fixed web page when result is 1, and otherwise a mailto link with a prefilled feedback
 * subject and a body that carries the device model and OS.
 */
using System.Collections;
using ss;
using UnityEngine;
using UnityEngine.UI;

public class ExitCounterPopup : UiDialog
{
	public int exitSeconds;

	public Text exitText;

	public int result;

	protected override void Start()
	{
		StartCoroutine(ExitCounter());
	}

	public IEnumerator ExitCounter()
	{
		while (exitSeconds > 0)
		{
			yield return new WaitForSeconds(1f);
			exitSeconds--;
			// The text is the localized message followed by the remaining count; starting at 3, it
			// shows 2, 1 and then 0 before the loop ends.
			exitText.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_VR_EXIT_MESSAGE.ToString()) + exitSeconds + "secs.";
		}
		if (result == 1)
		{
			Application.OpenURL("http://www.cricketgame.example/privacy-policy/");
			Application.Quit();
		}
		else
		{
			EmailUs();
			Application.Quit();
		}
	}

	private void EmailUs()
	{
		string mailTo = "support@gamestudio.example";
		string subject = MyEscapeURL("FEEDBACK/SUGGESTION");
		string body = MyEscapeURL("Please Enter your message here\n\n\n\n________\n\nPlease Do Not Modify This\n\nModel: " + SystemInfo.deviceModel + "\n\nOS: " + SystemInfo.operatingSystem + "\n\n________");
		Application.OpenURL("mailto:" + mailTo + "?subject=" + subject + "&body=" + body);
	}

	private string MyEscapeURL(string url)
	{
		return WWW.EscapeURL(url).Replace("+", "%20");
	}
}
