/// <summary>
/// Packet tagged GET_FRIEND_GUILD_INFO whose only payload is a long selected_lord_idx.
/// </summary>
public class Packet_GET_FRIEND_GUILD_INFO : PacketAuth
{
	public long selected_lord_idx;

	public Packet_GET_FRIEND_GUILD_INFO()
	{
		CMD = PACKET_CMD.GET_FRIEND_GUILD_INFO;
	}
}
