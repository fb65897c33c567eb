/// <summary>
/// Implementers supply the client id, client secret and access token as strings.
/// </summary>
public interface RestParams
{
	string GetClientId();
	string GetClientSecret();
	string GetAccessToken();
}
