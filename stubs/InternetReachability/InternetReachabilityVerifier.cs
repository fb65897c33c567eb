// Stand-in for InternetReachabilityVerifier (Internet Reachability Verifier plug-in): verifies the net by asking a URL (the local game server) and keeps the status.
using System;
using System.Collections;
using System.Net.Http;
using UnityEngine;

/// <summary>
/// A singleton component. On Start, on CheckForInternet() and, while not verified, every
/// recheckPeriod seconds, it asks customMethodURL (or DefaultURL when that is empty): an answer
/// gives NetVerified (or Mismatch when customMethodExpectedData is set and not in the answer),
/// an HTTP error status gives Error, no answer gives Offline. The request is made in place (a
/// short wait on the local server), so the status is known one frame after a check starts.
/// ForcedStatus, when set, is the status whatever the checks say (tests, player setting).
/// </summary>
public class InternetReachabilityVerifier : MonoBehaviour
{
    public enum Status
    {
        Offline,
        PendingVerification,
        Error,
        Mismatch,
        NetVerified
    }

    static readonly HttpClient sHttp = new HttpClient { Timeout = TimeSpan.FromSeconds(3) };
    static InternetReachabilityVerifier sInstance;

    static InternetReachabilityVerifier()
    {
        Engine.ResetHook += OnEngineReset;
    }

    /// <summary>The URL asked when customMethodURL is empty, e.g. http://127.0.0.1:PORT/getTimestamp.php (set by the player).</summary>
    public static string DefaultURL;

    /// <summary>When set, the status reported whatever the checks find.</summary>
    public static Status? ForcedStatus;

    /// <summary>The URL asked to verify the net; empty: DefaultURL.</summary>
    public string customMethodURL = string.Empty;

    /// <summary>When not empty, the answer must contain this text, else the status is Mismatch.</summary>
    public string customMethodExpectedData = string.Empty;

    /// <summary>Seconds (unscaled game time) between checks while the net is not verified.</summary>
    public float recheckPeriod = 10f;

    Status mStatus = Status.PendingVerification;
    bool mChecking;
    float mNextCheckTime = -1f;

    public static InternetReachabilityVerifier Instance
    {
        get { return sInstance; }
    }

    public Status status
    {
        get { return ForcedStatus.HasValue ? ForcedStatus.Value : mStatus; }
    }

    /// <summary>Checks the net now and tells whether it is verified.</summary>
    public bool CheckForInternet()
    {
        mStatus = Ask();
        ScheduleNext();
        return status == Status.NetVerified;
    }

    void Awake()
    {
        if (sInstance != null && sInstance != this)
        {
            Destroy(this);
            return;
        }
        sInstance = this;
    }

    void Start()
    {
        StartCoroutine(Verify());
    }

    void Update()
    {
        if (!mChecking && mStatus != Status.NetVerified && mNextCheckTime >= 0f && Time.unscaledTime >= mNextCheckTime)
        {
            StartCoroutine(Verify());
        }
    }

    void OnDestroy()
    {
        if (sInstance == this)
        {
            sInstance = null;
        }
    }

    IEnumerator Verify()
    {
        mChecking = true;
        if (mStatus != Status.NetVerified)
        {
            mStatus = Status.PendingVerification;
        }
        yield return null;
        mStatus = Ask();
        ScheduleNext();
        mChecking = false;
    }

    void ScheduleNext()
    {
        mNextCheckTime = mStatus == Status.NetVerified ? -1f : Time.unscaledTime + recheckPeriod;
    }

    Status Ask()
    {
        string url = string.IsNullOrEmpty(customMethodURL) ? DefaultURL : customMethodURL;
        if (string.IsNullOrEmpty(url))
        {
            return Status.Offline;
        }
        try
        {
            using (HttpResponseMessage response = sHttp.Send(new HttpRequestMessage(HttpMethod.Get, url)))
            {
                if (!response.IsSuccessStatusCode)
                {
                    return Status.Error;
                }
                if (string.IsNullOrEmpty(customMethodExpectedData))
                {
                    return Status.NetVerified;
                }
                string body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                return body.Contains(customMethodExpectedData) ? Status.NetVerified : Status.Mismatch;
            }
        }
        catch (Exception)
        {
            return Status.Offline;
        }
    }

    static void OnEngineReset()
    {
        sInstance = null;
        ForcedStatus = null;
    }
}
