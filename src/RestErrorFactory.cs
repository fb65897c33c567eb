/// <summary>
/// Maps a status code to an ERestStatus and passes the error text through unchanged. -2 and -1
/// cover wrong-format and unreachable-server cases, and five HTTP codes have their own values.
/// Anything else, even 201, becomes UnknownError.
/// </summary>
public class RestErrorFactory
{
	public static RestStatus Create(int status, string error)
	{
		switch (status)
		{
			case -2:
				return new RestStatus(ERestStatus.WrongResponseFormatError, error);
			case -1:
				return new RestStatus(ERestStatus.ServerNotAvailableError, error);
			case 200:
				return new RestStatus(ERestStatus.Success, error);
			case 400:
				return new RestStatus(ERestStatus.BadRequestError, error);
			case 401:
				return new RestStatus(ERestStatus.UnauthorizedError, error);
			case 403:
				return new RestStatus(ERestStatus.ForbiddenError, error);
			case 404:
				return new RestStatus(ERestStatus.NotFoundError, error);
			default:
				return new RestStatus(ERestStatus.UnknownError, error);
		}
	}
}
