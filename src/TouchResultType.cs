/// <summary>
/// Result of a touch request answered by the server.
/// </summary>
public enum TouchResultType
{
	OK,
}
