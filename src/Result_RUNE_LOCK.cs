/// <summary>
/// Result carrying one RuneInfo object for a rune lock request.
/// </summary>
public class Result_RUNE_LOCK : ResultPacket
{
	public RuneInfo rune;
}
