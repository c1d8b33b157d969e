/// <summary>
/// Short name for the success code of server replies, as the item handlers compare it.
/// </summary>
public static class ErrorCode
{
	public const ErrorCodes None = ErrorCodes.SUCCESS;
}
