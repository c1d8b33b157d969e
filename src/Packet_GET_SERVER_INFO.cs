/// <summary>
/// Packet tagged GET_SERVER_INFO whose only payload is the server_info string.
/// </summary>
public class Packet_GET_SERVER_INFO : PacketAuth
{
	public string server_info;

	public Packet_GET_SERVER_INFO()
	{
		CMD = PACKET_CMD.GET_SERVER_INFO;
	}
}
