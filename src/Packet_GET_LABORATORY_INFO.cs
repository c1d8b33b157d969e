/// <summary>
/// Carries no fields; its constructor only sets CMD to GET_LABORATORY_INFO.
/// </summary>
public class Packet_GET_LABORATORY_INFO : PacketAuth
{
	public Packet_GET_LABORATORY_INFO()
	{
		CMD = PACKET_CMD.GET_LABORATORY_INFO;
	}
}
