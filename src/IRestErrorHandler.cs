/// <summary>
/// Callback that receives the RestStatus of a REST error.
/// </summary>
public interface IRestErrorHandler
{
	void onRestError(RestStatus restError);
}
