/// <summary>
/// Short name for the success code of server replies, as the world boss handlers compare it.
/// </summary>
public static class EC
{
	public const ErrorCodes NONE = ErrorCodes.SUCCESS;
}
