/*
 * Turns Unity pause and focus callbacks into one paused flag. Subscribers to the static event are
 * notified only when the flag actually changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InterruptHandler : MonoBehaviour {
	
	#region Singleton
	private static InterruptHandler sInstance;
	public static InterruptHandler Instance
	{
		get
		{
			if (sInstance == null)
			{
				// Found lazily in the scene on first use; stays null if no such component exists.
				sInstance = FindObjectOfType<InterruptHandler>() as InterruptHandler;
			}
			
			return sInstance;
		}
	}
	#endregion
	
	public delegate void OnApplicationPauseDelegate(bool pause_);
	/// <summary>
	/// Static, so listeners can subscribe without holding an instance.
	/// </summary>
	public static OnApplicationPauseDelegate OnApplicationPauseEvent;

	#region Variables
	bool mIsPaused = false;
	#endregion

	#region Properties
	public bool IsPaused
	{
		set
		{
			// Losing focus and then pausing both set true, so this check fires the event once for
			// true rather than twice.
			if (mIsPaused != value)
			{
				mIsPaused = value;
				if (OnApplicationPauseEvent != null)
				{
					OnApplicationPauseEvent(mIsPaused);
				}
			}
		}
		get
		{
			return mIsPaused;
		}
	}
	#endregion

	#region MonoBehaviour functions
	void OnApplicationPause(bool pause)
	{
		IsPaused = pause;
	}

	void OnApplicationFocus(bool focus)
	{
		IsPaused = !focus;
	}
	#endregion
}
