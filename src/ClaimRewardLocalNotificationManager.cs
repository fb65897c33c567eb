using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class ClaimRewardLocalNotificationManager : MonoBehaviour
{
	/// <summary>
	/// Remaining reward time in ticks for each set whose saved start time parses and has not yet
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
					// Elapsed ticks since the saved start.
					long reward = System.DateTime.Now.Ticks - time;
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
