/// <summary>
/// Carries tool_type and use_cash; the constructor sets CMD to USE_LABORATORY.
/// </summary>
public class Packet_USE_LABORATORY : PacketAuth
{
	public int tool_type;
	public bool use_cash;

	public Packet_USE_LABORATORY()
	{
		CMD = PACKET_CMD.USE_LABORATORY;
	}
}
