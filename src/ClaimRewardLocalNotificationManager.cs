using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Unity.Notifications.Android;

public class ClaimRewardLocalNotificationManager : MonoBehaviour
{
	const string CHANNEL_ID = "set_reward";

	void Awake()
	{
		AndroidNotificationCenter.RegisterNotificationChannel(new AndroidNotificationChannel(CHANNEL_ID, "Set rewards", "A legendary set's reward is ready to claim.", Importance.Default));
	}

	/// <summary>
	/// Going to the background schedules a local notification (SET_REWARD_READY's title and body) for
	/// each set reward still counting down, at its end; coming back cancels them.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		AndroidNotificationCenter.CancelAllScheduledNotifications();
		if (!pause || !StaticGameData.Instance.FetchInitiaLaunchDataSuccess())
		{
			return;
		}
		NotificationsInfo info = StaticGameData.Instance.pNotificationData.Find(n => n._TriggerPoint == "SET_REWARD_READY");
		if (info == null)
		{
			return;
		}
		foreach (long remaining in pNotificationList)
		{
			AndroidNotificationCenter.SendNotification(new AndroidNotification(info._Title, info._Body, System.DateTime.Now.AddSeconds(remaining)), CHANNEL_ID);
		}
	}

	void OnApplicationQuit()
	{
		OnApplicationPause(true);
	}

	/// <summary>
	/// Remaining reward time in seconds for each set whose saved start time parses and has not yet
	/// run out. Unset or expired sets are left out.
	/// </summary>
	public static List<long> pNotificationList 
	{
		get
		{
			List<long> list = new List<long>();
			for (int i = 0; i < StaticGameData.Instance.GetLegendarySetOfMatchesCount(); i++)
			{
				string timetext = "RewardTimer_SetIndex" + i;
				timetext += "TIME";
				long time;
				if (long.TryParse(ObscuredPrefs.GetString(timetext), out time))
				{
					// Elapsed seconds since the saved start.
					long reward = (System.DateTime.Now.Ticks - time) / System.TimeSpan.TicksPerSecond;
					if(reward < StaticGameData.Instance.pGlobalDataInstance._RewardTime)
					{
						list.Add(StaticGameData.Instance.pGlobalDataInstance._RewardTime - reward);	
					}
				}	
			}
			return list;
		}
	}
}
