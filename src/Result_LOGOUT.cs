/// <summary>
/// Logout result carrying a single seed string.
/// </summary>
public class Result_LOGOUT : ResultPacket
{
	public string seed;
}
