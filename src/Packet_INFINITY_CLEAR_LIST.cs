/// <summary>
/// Carries no fields; its constructor only sets CMD to INFINITY_CLEAR_LIST.
/// </summary>
public class Packet_INFINITY_CLEAR_LIST : PacketAuth
{
	public Packet_INFINITY_CLEAR_LIST()
	{
		CMD = PACKET_CMD.INFINITY_CLEAR_LIST;
	}
}
