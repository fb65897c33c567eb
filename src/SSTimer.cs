/*
 * Measures elapsed time against a server timestamp from TimeSynchronizer rather than the local
 * clock, and fires TimerDoneCallback once the elapsed seconds reach _DurationInSec. Starting or
 * resuming either uses a server timestamp that has already been received or asks TimeSynchronizer
 * to fetch one, and TimeStampRequestCallBack then fixes the start time. When _Presist is set, the
 * start timestamp is encrypted and written to PlayerPrefsPlus under keys built from _Key on
 * disable, loss of focus and pause, so a later Resume can continue from it. Each frame, Update
 * either retries a failed fetch at _PollRate intervals or recomputes the elapsed time.
 */
using UnityEngine;
using UnityEngine.Events;
using Assets.USecurity;

public class SSTimer : MonoBehaviour 
{
	/// <summary>
	/// Outcome of the latest timestamp request as reported to TimeStampRequestCallBack; WAITING is
	/// the default value until a response arrives.
	/// </summary>
	public enum TimeStampStatus {
		WAITING,
		SUCCESS,
		FAILED
	}

	public bool 	_Presist;
	public int 		_DurationInSec = 120;
	/// <summary>
	/// Prefix for the saved keys "STS" (encrypted start), "DUR" and "RUNNING", so two timers need
	/// different keys to keep separate saves.
	/// </summary>
	public string 	_Key = "GlobalTimer";
	
	[Tooltip("Time delay is secs after which to make timestamp fetch call")]
	public float _PollRate = 3f;

	public UnityEvent TimerDoneCallback;
	public UnityEvent TimerErrorCallback;
	
	private float 	mDelta;
	/// <summary>
	/// Server timestamp at which the timer began; 0 means no start is recorded.
	/// </summary>
	private int 	mStartTimeStamp;
	private int 	mServerTimeStamp;

	private bool 	mRunning;
	private bool 	mPaused;
	private bool 	mCanMakeCall = true;
	private int 	mCurrentTime;
	private float 	mLastFechTime;
	private bool 	mFetchFailed;
	private bool 	mStarted;
	/// <summary>
	/// True while the start is still awaited from the server; Update does not check for completion
	/// while it is set.
	/// </summary>
	private bool 	mGetStartTimeStamp = true;
	private string 	mEncryptionKey = "<ENCRYPTION_KEY>";

	private TimeStampStatus mCurrTimeStampStatus;

	public TimeStampStatus pCurrTimeStampStatus{ 
		get {return mCurrTimeStampStatus;}
	}	

	public bool IsRunning()
	{
		return this.mRunning;
	}

	public bool GetKeyRunning()
	{
		return PlayerPrefsPlus.GetBool(_Key + "RUNNING", false);
	}

	private void OnEnable()
	{
		InterruptHandler.OnApplicationPauseEvent += OnPause;
		TimeSynchronizer.Instance.RegisterListner(TimeStampRequestCallBack);
		TimeSynchronizer.Instance.OnFetchError += Instance_OnFetchError;
	}

	private void OnDisable()
	{
		InterruptHandler.OnApplicationPauseEvent -= OnPause;
		TimeSynchronizer.Instance.UnRegisterListner(TimeStampRequestCallBack);
		TimeSynchronizer.Instance.OnFetchError -= Instance_OnFetchError;
		if (_Presist)
		{
			this.Save();			
		}
		else
			Debug.Log("not saving");
	}

	private void OnApplicationFocus(bool hasFocus)
	{	
		if (!hasFocus)
		{
			if (_Presist)
			{
				if (mRunning || (PlayerPrefsPlus.GetBool (_Key + "RUNNING", false)))
				{
					Save();
				}
				else
					Debug.Log("not saving");
			}
			else
				Debug.Log("not saving");
		}
	}

	private void Save()
	{
		Debug.Log("************************ saving mStartTimeStamp = " + _Key + " = " + mStartTimeStamp);
		// With no recorded start nothing is written, so any earlier save is left as it was.
		if (mStartTimeStamp == 0)
			return;
		
		string startTimeStampString = mStartTimeStamp.ToString();
		// The start is stored as an AES-encrypted string so the plain number is not readable in
		// the saved preferences.
		startTimeStampString = Assets.USecurity.AES.Encrypt (startTimeStampString, this.mEncryptionKey);
		PlayerPrefsPlus.SetString (this._Key + "STS", startTimeStampString);
		
		PlayerPrefsPlus.SetInt(this._Key + "DUR", this._DurationInSec);
		PlayerPrefsPlus.SetBool(this._Key + "RUNNING",IsRunning ());
		
		// Flushes preferences to disk here because Save runs when the app loses focus, pauses or
		// the component is disabled.
		PlayerPrefs.Save();
	}

	private void Load()
	{
		string startTimeStampString = PlayerPrefsPlus.GetString(this._Key + "STS",string.Empty);
		startTimeStampString = Assets.USecurity.AES.Decrypt(startTimeStampString, this.mEncryptionKey);
		
		int startTimeInt = 0;
		// If decryption or parsing fails, for example when nothing was saved, mStartTimeStamp
		// keeps its current value.
		if(int.TryParse (startTimeStampString, out startTimeInt))
		{
			this.mStartTimeStamp = startTimeInt;
		}
		
		Debug.Log ("************************ loading mStartTimeStamp = " + mStartTimeStamp );
	}

	private void LoadEnergyTimer()
	{
		Load();
	}

	public bool WasSaved()
	{
		if(PlayerPrefsPlus.HasKey(this._Key + "STS"))
			return true;
		return false;
	}

	public void ClearSave()
	{
		PlayerPrefsPlus.DeleteKey(this._Key + "STS");
		PlayerPrefsPlus.DeleteKey(this._Key + "DUR");
		PlayerPrefsPlus.DeleteKey(this._Key + "RUNNING");
	}

	/// <summary>
	/// A running timer is stopped and TimerErrorCallback is raised; mFetchFailed lets the next
	/// successful callback set the timer running again.
	/// </summary>
	void Instance_OnFetchError (RestStatus restError)
	{
		this.mCanMakeCall = true;	
		mFetchFailed = true;
		if(mRunning)
		{
			mRunning = false;
			
			Debug.Log ("TIME-STAMP FETCH FAILED...");

			if (_Presist && mRunning) 
			{
				Save ();
			}

			if (TimerErrorCallback != null)
				this.TimerErrorCallback.Invoke ();		
		}
	}
	
	/// <summary>
	/// Records the status of every fetch; only while a start is awaited does it read RealTimeStamp,
	/// taking it as the start when nothing was saved, or keeping the loaded start and marking the
	/// timer running when a save exists.
	/// </summary>
	public void TimeStampRequestCallBack(ERestStatus aStatus)
	{	
		this.mCanMakeCall = true;

		if (aStatus == ERestStatus.Success) {
			this.mCurrTimeStampStatus = TimeStampStatus.SUCCESS;
		} else {
			this.mCurrTimeStampStatus = TimeStampStatus.FAILED;
		}


		// Once the start is fixed, later fetch results only update pCurrTimeStampStatus.
		if (!mGetStartTimeStamp)
			return;

		if(aStatus == ERestStatus.Success)
		{
			mServerTimeStamp = TimeSynchronizer.Instance.RealTimeStamp;
			
			if (mGetStartTimeStamp)
			{
				Debug.Log ("<color=red>Get start time</color>");
				if(!WasSaved())
				{
					// In this branch mRunning is left as the caller set it.
					mStartTimeStamp = mServerTimeStamp;
				}
				else
				{

					Debug.Log ("<color=magenta>" + mServerTimeStamp + "</color>");
					Debug.Log ("<color=green>" + mStartTimeStamp + "</color>");
					
					mRunning = true;
				}
				
				mGetStartTimeStamp = false;
			}
			
			if(mFetchFailed)
			{
				mFetchFailed = false;
				mRunning = true;
				Debug.Log ("mRunning = true =3 ");
			}
			
			if(mPaused)
			{
				mPaused = false;
			}
		}
	}
	
	/// <summary>
	/// With a timestamp already received the start is fixed at once; otherwise a fetch is requested
	/// and TimeStampRequestCallBack completes it. If a save exists, the saved start is loaded, so
	/// the duration counts from that earlier start: saved start 1000, server time 1050 and duration
	/// 120 leave 70 seconds.
	/// </summary>
	public void StartTimer(int aDurationInSec)
	{
		_DurationInSec = aDurationInSec;
		mRunning = true;
		mServerTimeStamp = 0;
		mCurrentTime = 0;
		mLastFechTime = 0;
		mGetStartTimeStamp = true;
		mFetchFailed = false;
		
		if(!TimeSynchronizer.Instance.TimeStampReceivedFlag)
		{
			TimeSynchronizer.Instance.RecordTimeStamp();
			
		}
		else
		{
			mServerTimeStamp = TimeSynchronizer.Instance.RealTimeStamp;
			
			if(!WasSaved())
			{
				mStartTimeStamp = mServerTimeStamp;
			}
			else
			{
				Load ();
			}
			mRunning = true;
			mFetchFailed = false;
			mPaused = false;
			mGetStartTimeStamp = false;
		}		
		
	}
	
	public void StartTimer()
	{
		Debug.Log ("**********************************StartTimer = " + mStartTimeStamp);
		StartTimer(_DurationInSec);
	}
	
	public void StopTimer()
	{
		mRunning = false;
	}
	
	/// <summary>
	/// Also deletes the saved keys, so the next StartTimer begins from the current server time.
	/// </summary>
	public void ResetTimer()
	{
		mRunning = false;
		mGetStartTimeStamp = false;
		mCurrentTime =0;
		mLastFechTime = 0;
		ClearSave();
	}

	/// <summary>
	/// Returns early when no start is known, and never sets mRunning itself, leaving that to the
	/// saved branch of TimeStampRequestCallBack.
	/// </summary>
	public void ResumeEnergyTimer()
	{
		if (_Presist)
		{
			LoadEnergyTimer();
		}

		if(mStartTimeStamp == 0)
			return;
		mGetStartTimeStamp = true;
		mServerTimeStamp = 0;
		mLastFechTime = 0;
		if(!TimeSynchronizer.Instance.TimeStampReceivedFlag)
		{
			TimeSynchronizer.Instance.RecordTimeStamp();
								
		}
	}

	public void Resume()
	{ 
		if (_Presist)
		{
			Load ();
		}

		this.mGetStartTimeStamp = true;
		this.mServerTimeStamp = 0;
		this.mLastFechTime = 0;
		
		Debug.Log ("**********************************Resume = " + mStartTimeStamp);

		if(!TimeSynchronizer.Instance.TimeStampReceivedFlag)
		{
			TimeSynchronizer.Instance.RecordTimeStamp();
		}
		else
		{
			mServerTimeStamp = TimeSynchronizer.Instance.RealTimeStamp;
			
			if(!WasSaved())
			{
				mStartTimeStamp = mServerTimeStamp;
			}
			else
			{
				Load ();
			}
			mRunning = true;
			mFetchFailed = false;
			mPaused = false;
			mGetStartTimeStamp = false;
		}		
	}

	/// <summary>
	/// On pause a running timer is saved when persistence is on; on unpause a fetch is requested if
	/// no timestamp has been received. mPaused suspends the completion check in Update.
	/// </summary>
	private void OnPause(bool pause)
	{
		if (pause)
		{
			Debug.Log ("time stamp Pause= " + TimeSynchronizer.Instance.RealTimeStamp);

			if (_Presist)
			{
				if (mRunning || (PlayerPrefsPlus.GetBool (_Key + "RUNNING", false)))
				{
					Save();
				}
				else
					Debug.Log("not saving");
			}
			else
				Debug.Log("not saving");
			
			this.mPaused = true;
		}
		else
		{
			Debug.Log ("time stamp UnPause= " + TimeSynchronizer.Instance.RealTimeStamp);

			if(!TimeSynchronizer.Instance.TimeStampReceivedFlag)
			{
				TimeSynchronizer.Instance.RecordTimeStamp();
			}
			
			this.mPaused = false;
		}
		
				
	}
	
	private void Update() 	
	{
		// After a failed fetch while still running, retry at most once per _PollRate seconds, and
		// only while the network is verified or verification is pending.
		if(mFetchFailed && mRunning)
		{
			if ((InternetReachabilityVerifier.Instance.status ==  InternetReachabilityVerifier.Status.NetVerified) || 
				(InternetReachabilityVerifier.Instance.status ==  InternetReachabilityVerifier.Status.PendingVerification))
			{

				if (Time.time - this.mLastFechTime > this._PollRate)
				{
					TimeSynchronizer.Instance.RecordTimeStamp();
					this.mLastFechTime = Time.time;
					this.mCanMakeCall = false;
	
					Debug.Log(" TIME STAMP = " +  TimeSynchronizer.Instance.RealTimeStamp);

					Debug.Log ("<color=yellow><b>RecordTimeStamp</b></color>" + mRunning + " / " + mGetStartTimeStamp + " / " + mPaused);
				}		
			}
			
		}
		else if (mRunning && (!mGetStartTimeStamp && !mPaused))
		{
			// Elapsed seconds are server time minus start: start 1000, RealTimeStamp 1125 and
			// duration 120 give 125, which is at least 120, so the timer completes.
			this.mCurrentTime = TimeSynchronizer.Instance.RealTimeStamp - mStartTimeStamp;
			if(this._DurationInSec <= this.mCurrentTime)
			{
				Debug.Log ("<color=blue> Start = " + mStartTimeStamp + "   Current ="+ TimeSynchronizer.Instance.RealTimeStamp + "..</color>");
				Debug.Log ("<color=blue> mCurrentTime = " + mCurrentTime + "</color>");
				Debug.Log ("<color=blue>Timer = " + this._Key + "DONE</color>");
				if(TimerDoneCallback != null)
					this.TimerDoneCallback.Invoke();
				// Clearing the save and zeroing the start keep a finished timer from being resumed
				// later.
				this.ClearSave();
				mStartTimeStamp = 0;
				mGetStartTimeStamp = false;
				mRunning = false;
			}			
		}
	}
	
	public float GetCurrentTime()
	{	
		return mCurrentTime;
	}
	
	public string GetFormattedTime()
	{
		return TimerUtility.GetFormattedTime(mCurrentTime);
	}
	
	public string GetFormattedTimeDown()
	{
		int downVal = _DurationInSec - mCurrentTime;
		return TimerUtility.GetFormattedTime(downVal);
	}
	
	public void AddListener(UnityAction _action)
	{
		// Creates the event when the field is null so listeners can be added from code.
		if(TimerDoneCallback == null)
			TimerDoneCallback = new UnityEvent();
		
		TimerDoneCallback.AddListener(_action);
	}
	
	public void RemoveListener(UnityAction _action)
	{
		if(TimerDoneCallback != null)
			TimerDoneCallback.RemoveListener(_action);
	}
	
	public void RemoveAllListeners()
	{
		if(TimerDoneCallback != null)
			TimerDoneCallback.RemoveAllListeners();
	}
}
