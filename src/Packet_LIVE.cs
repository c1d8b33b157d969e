/// <summary>
/// Carries no fields; its constructor only sets CMD to LIVE.
/// </summary>
public class Packet_LIVE : PacketAuth
{
	public Packet_LIVE()
	{
		CMD = PACKET_CMD.LIVE;
	}
}
