/// <summary>
/// Carries no fields; its constructor only sets CMD to GET_MY_COSTUME_INFO.
/// </summary>
public class Packet_GET_MY_COSTUME_INFO : PacketAuth
{
	public Packet_GET_MY_COSTUME_INFO()
	{
		CMD = PACKET_CMD.GET_MY_COSTUME_INFO;
	}
}
