/// <summary>
/// Success and 400–404 match HTTP status codes; the negative values mark failures without a usable
/// server reply.
/// </summary>
public enum ERestStatus
{
	WrongResponseFormatError = -2,
	ServerNotAvailableError = -1,
	Success = 200,
	BadRequestError = 400,
	UnauthorizedError = 401,
	ForbiddenError = 403,
	NotFoundError = 404,
	UnknownError = 405
}
