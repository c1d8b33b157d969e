/// <summary>
/// Packet tagged GET_MY_GUILD_INFO whose only payload is the is_check flag.
/// </summary>
public class Packet_GET_MY_GUILD_INFO : PacketAuth
{
	public bool is_check;

	public Packet_GET_MY_GUILD_INFO()
	{
		CMD = PACKET_CMD.GET_MY_GUILD_INFO;
	}
}
