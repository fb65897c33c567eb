using System;
using UnityEngine;
using Common;

/// <summary>
/// The game server's clock, so that timers do not follow the device's. RecordTimeStamp asks the
/// server (getTimestamp.php: Unix seconds as text); from then on RealTimeStamp is that time plus
/// the real time passed since it came. Listeners hear the outcome of each request; a failure also
/// raises OnFetchError.
/// </summary>
public class TimeSynchronizer : MonoBehaviourSingleton<TimeSynchronizer>, IRestErrorHandler
{
    public event Action<RestStatus> OnFetchError;

    private const string TimeStampUrl = "getTimestamp.php";

    private Action<ERestStatus> mListeners;
    private int mServerTimeStamp;
    private float mReceivedAt;
    private bool mTimeStampReceived;
    private bool mRequestRunning;

    /// <summary>True once the server's time has come.</summary>
    public bool TimeStampReceivedFlag
    {
        get { return mTimeStampReceived; }
    }

    /// <summary>The server's Unix time in seconds, now; 0 before the server's time has come.</summary>
    public int RealTimeStamp
    {
        get
        {
            if (!mTimeStampReceived)
            {
                return 0;
            }
            return mServerTimeStamp + (int)(Time.realtimeSinceStartup - mReceivedAt);
        }
    }

    public void RegisterListner(Action<ERestStatus> aListener)
    {
        mListeners -= aListener;
        mListeners += aListener;
    }

    public void UnRegisterListner(Action<ERestStatus> aListener)
    {
        mListeners -= aListener;
    }

    /// <summary>Asks the server for its time; a call while a request is out joins that request.</summary>
    public void RecordTimeStamp()
    {
        if (mRequestRunning)
        {
            return;
        }
        mRequestRunning = true;
        RestManager.Instance.ResourceAt(TimeStampUrl, this).Get(OnTimeStampReceived);
    }

    void OnTimeStampReceived(RestResponse aResponse)
    {
        int timeStamp;
        string text = aResponse.textData == null ? string.Empty : aResponse.textData.Trim();
        if (!int.TryParse(text, out timeStamp))
        {
            onRestError(RestErrorFactory.Create(-2, "Not a timestamp: " + text));
            return;
        }
        mRequestRunning = false;
        mServerTimeStamp = timeStamp;
        mReceivedAt = Time.realtimeSinceStartup;
        mTimeStampReceived = true;
        if (mListeners != null)
        {
            mListeners(ERestStatus.Success);
        }
    }

    public void onRestError(RestStatus aRestError)
    {
        mRequestRunning = false;
        Debug.LogWarning("TimeSynchronizer: server time not received: " + aRestError.Status + " " + aRestError.ErrorDescription);
        if (mListeners != null)
        {
            mListeners(aRestError.Status);
        }
        if (OnFetchError != null)
        {
            OnFetchError(aRestError);
        }
    }
}
