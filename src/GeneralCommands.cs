/*
 * Adds debug commands to the console. Start fills the help list, prints it once and subscribes to
 * ProcessCommand; the handler then changes profile, gameplay, logging, quality, stats or light
 * settings for help, unlock, power, edge, log, q, fps and shadow. Unknown commands and unmatched
 * argument values are ignored silently, except a power value that doesn't parse.
 */
using UnityEngine;

public class GeneralCommands : MonoBehaviour
{
	void Start()
	{

		// These lines are only display text; matching is done on cmd below, so a listed name with
		// no branch here does nothing in this handler.
		CommandConsole.pInstance._RegisteredCommands.Add("<color=green>fps 0/1</color>");
		CommandConsole.pInstance._RegisteredCommands.Add("<color=green>log 0/1</color>");
		CommandConsole.pInstance._RegisteredCommands.Add("<color=green>q 0 to 5</color>");
		CommandConsole.pInstance._RegisteredCommands.Add("<color=green>shadow 0/1</color>");
		CommandConsole.pInstance._RegisteredCommands.Add("<color=green>fx 0/1</color>");
		CommandConsole.pInstance._RegisteredCommands.Add("<color=green>Sepia 0 to 1[fade]</color>");
		CommandConsole.pInstance._RegisteredCommands.Add("<color=green>Sepia -1[off]</color>");
		CommandConsole.pInstance._RegisteredCommands.Add("<color=green>TV_Noise 0 to 1[fade]</color>");
		CommandConsole.pInstance._RegisteredCommands.Add("<color=green>TV_Noise -1[off]</color>");
		CommandConsole.pInstance._RegisteredCommands.Add("<color=green>80s 0 to 1[fade]</color>");
		CommandConsole.pInstance._RegisteredCommands.Add("<color=green>80s -1[off]</color>");

		CommandConsole.pInstance._RegisteredCommands.Add("<color=green>god 1/0[on/off]</color>");
		CommandConsole.pInstance._RegisteredCommands.Add("<color=green>unlock 1/0[on/off]</color>");

		CommandConsole.pInstance._RegisteredCommands.Add("<color=green>power 0.0 to 1.0</color>");
		// Called directly to print the list once; args is null, which the help branch never reads.
		PInstance_ProcessCommand("help", null);
		// Subscription happens only here while OnDisable removes it, so after a disable and
		// re-enable this handler no longer receives commands.
		CommandConsole.pInstance.ProcessCommand += PInstance_ProcessCommand;
	}

	void OnDisable()
	{
		CommandConsole.pInstance.ProcessCommand -= PInstance_ProcessCommand;
	}

	void PInstance_ProcessCommand(string cmd, string[] args)
	{
		// cmd.Equals is case-sensitive, unlike the argument checks, which ignore case.
		if (cmd.Equals("help"))
		{
			for (int i = 0; i < CommandConsole.pInstance._RegisteredCommands.Count; i++)
			{
				CommandConsole.pInstance.Print(CommandConsole.pInstance._RegisteredCommands[i]);
			}
		}
		else if (cmd.Equals("unlock"))
		{
			// A bare "unlock" reaches here with an empty args array, so args[0] throws; only "0"
			// calls ResetAll.
			if (null != ProfileManager.Instance && string.Compare(args[0], "0", true) == 0)
			{
				ProfileManager.Instance.ResetAll();
			}
		}
		else if (cmd.Equals("power"))
		{
			if (null != GamePlayData.Instance)
			{
				// TryParse overwrites the 0.9 either way and uses the current culture, so the
				// multiplier changes only on a successful parse.
				float powerval = 0.9f;
				if (float.TryParse(args[0], out powerval))
				{
					GamePlayData.Instance._GamePlayParams._GlobalBatPowerMultiplier = powerval;
				}
				else
				{
					CommandConsole.pInstance.Print("Incorrect power value:<value should be a real number");
				}
			}
		}
		
		else if (cmd.Equals("edge"))
		{
			if (null != GamePlayData.Instance)
			{
				if (string.Compare(args[0], "1", true) == 0)
				{
					GamePlayData.Instance._GamePlayParams._EnableEdge = true;
				}
				else if (string.Compare(args[0], "0", true) == 0)
				{
					GamePlayData.Instance._GamePlayParams._EnableEdge = false;
				}
			}
		}
		else if (cmd.Equals("log"))
		{
			// Switches Unity's default logger, so "log 0" silences Debug.Log output everywhere
			// until "log 1".
			if (string.Compare(args[0], "1", true) == 0) Debug.unityLogger.logEnabled = true;
			else if (string.Compare(args[0], "0", true) == 0) Debug.unityLogger.logEnabled = false;
		}
		else if (cmd.Equals("q"))
		{
			if (args == null || args.Length < 1)
			{
				CommandConsole.pInstance.Print("Quality level = " + QualitySettings.GetQualityLevel());
			}
			else if (string.Compare(args[0], "0", true) == 0) QualitySettingHandler.SetQualityLevel(0);
			else if (string.Compare(args[0], "1", true) == 0) QualitySettingHandler.SetQualityLevel(1);
			else if (string.Compare(args[0], "2", true) == 0) QualitySettingHandler.SetQualityLevel(2);
			else if (string.Compare(args[0], "3", true) == 0) QualitySettingHandler.SetQualityLevel(3);
			else if (string.Compare(args[0], "4", true) == 0) QualitySettingHandler.SetQualityLevel(4);
			else if (string.Compare(args[0], "5", true) == 0) QualitySettingHandler.SetQualityLevel(5);
		}
		else if (cmd.Equals("fps"))
		{
			if (string.Compare(args[0], "1", true) == 0) DebugUtilityManager.Instance.ShowStats(true);
			else if (string.Compare(args[0], "0", true) == 0) DebugUtilityManager.Instance.ShowStats(false);
		}
		else if (cmd.Equals("shadow"))
		{
			// Only the one Light that FindObjectOfType returns has its shadows changed.
			Light light = GameObject.FindObjectOfType<Light>();
			if (null != light)
			{
				if (string.Compare(args[0], "0", true) == 0) light.shadows = LightShadows.None;
				else if (string.Compare(args[0], "1", true) == 0) light.shadows = LightShadows.Soft;
			}
		}
	}

	void Update()
	{

	}
}
