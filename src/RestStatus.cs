/// <summary>
/// Pairs an ERestStatus value with an error description for onRestError handlers.
/// </summary>
public class RestStatus
{
    public ERestStatus Status;
    public string ErrorDescription;

    public RestStatus(ERestStatus status, string error)
    {
        Status = status;
        ErrorDescription = error;
    }
}
