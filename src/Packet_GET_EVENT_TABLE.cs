/// <summary>
/// Carries no fields; its constructor only sets CMD to GET_EVENT_TABLE.
/// </summary>
public class Packet_GET_EVENT_TABLE : PacketAuth
{
	public Packet_GET_EVENT_TABLE()
	{
		CMD = PACKET_CMD.GET_EVENT_TABLE;
	}
}
