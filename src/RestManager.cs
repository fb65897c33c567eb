using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using Common;

/// <summary>
/// REST calls to the game server. ResourceAt names a resource (a path under the game server's
/// address, FileManager._BaseURL, or a full URL); Get fetches it with UnityWebRequest. A reply
/// with status 200 goes to the result callback; anything else goes to the error handler as a
/// RestStatus (-1 when the server could not be reached).
/// </summary>
public class RestManager : MonoBehaviourSingleton<RestManager>
{
    /// <summary>One resource of the server and the handler of its errors.</summary>
    public class RestResource
    {
        private readonly RestManager mManager;
        private readonly string mUrl;
        private readonly IRestErrorHandler mErrorHandler;

        public RestResource(RestManager aManager, string aUrl, IRestErrorHandler aErrorHandler)
        {
            mManager = aManager;
            mUrl = aUrl;
            mErrorHandler = aErrorHandler;
        }

        public string pUrl
        {
            get { return mUrl; }
        }

        public void Get(Action<RestResponse> aOnResult)
        {
            mManager.StartCoroutine(mManager.SendRequest(UnityWebRequest.Get(mUrl), mErrorHandler, aOnResult));
        }
    }

    public RestResource ResourceAt(string aUrl, IRestErrorHandler aErrorHandler)
    {
        Uri absolute;
        string url = Uri.TryCreate(aUrl, UriKind.Absolute, out absolute) ? aUrl : FileManager._BaseURL + aUrl;
        return new RestResource(this, url, aErrorHandler);
    }

    IEnumerator SendRequest(UnityWebRequest aRequest, IRestErrorHandler aErrorHandler, Action<RestResponse> aOnResult)
    {
        yield return aRequest.SendWebRequest();

        RestStatus error = null;
        if (aRequest.isNetworkError)
        {
            error = RestErrorFactory.Create(-1, aRequest.error);
        }
        else if (aRequest.responseCode != 200)
        {
            error = RestErrorFactory.Create((int)aRequest.responseCode, aRequest.error);
        }

        if (error == null)
        {
            if (aOnResult != null)
            {
                aOnResult(new RestResponse(aRequest));
            }
        }
        else if (aErrorHandler != null)
        {
            aErrorHandler.onRestError(error);
        }
        else
        {
            Debug.LogWarning("RestManager: " + aRequest.url + " failed: " + error.Status + " " + error.ErrorDescription);
        }
    }
}
