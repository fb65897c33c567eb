/*
 * Wraps a finished UnityWebRequest, copying its status code and error along with either the body
 * text or an already parsed Hashtable.
 */
using System.Collections;
using UnityEngine.Networking;

public class RestResponse
{
    public UnityWebRequest request;
    public int Status;
    public string textData;
    public Hashtable Resource;
    public bool HasError;
    public string ErrorDescription;

    public RestResponse(UnityWebRequest request)
    {
        this.request = request;
        Status = (int)request.responseCode;
        textData = request.downloadHandler.text;
        Resource = null;
        // Set from isNetworkError only, so an HTTP error status such as 404 leaves this false and
        // shows up in Status instead.
        HasError = request.isNetworkError;
        ErrorDescription = request.error;
    }

    public RestResponse(UnityWebRequest request, Hashtable result)
    {
        this.request = request;
        Status = (int)request.responseCode;
        textData = null;
        Resource = result;
        HasError = request.isNetworkError;
        ErrorDescription = request.error;
    }
}
