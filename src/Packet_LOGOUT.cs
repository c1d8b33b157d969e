/// <summary>
/// Carries no fields; its constructor only sets CMD to LOGOUT.
/// </summary>
public class Packet_LOGOUT : PacketAuth
{
	public Packet_LOGOUT()
	{
		CMD = PACKET_CMD.LOGOUT;
	}
}
