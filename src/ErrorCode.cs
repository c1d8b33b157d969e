/// <summary>
/// Short names for the reply codes in ErrorCodes, as the handlers compare them.
/// </summary>
public static class ErrorCode
{
	public const ErrorCodes None = ErrorCodes.SUCCESS;
}
