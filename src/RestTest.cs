using UnityEngine;

public class RestTest : MonoBehaviour, IRestErrorHandler
{
    //replace your php URL here
    private string timeStampURL = "getTimestamp.php";

    /// <summary>
    /// Asks for the timestamp once on start and only logs the reply.
    /// </summary>
    void Start()
    {
        //make a request with no server saved data
        RestManager.Instance.ResourceAt(timeStampURL, this).Get(OnResult);

    }

    private void OnResult(RestResponse result)
    {
        Debug.Log("resp: " + result.request.downloadHandler.text);
    }

    /// <summary>
    /// Called when the request fails. Only the status is logged, not the description.
    /// </summary>
    public void onRestError(RestStatus restError)
    {
        Debug.Log("Err: " + restError.Status);
    }
}
