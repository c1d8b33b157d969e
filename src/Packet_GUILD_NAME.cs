/// <summary>
/// Packet tagged GUILD_NAME pairing a long guild_idx with a guild_name string.
/// </summary>
public class Packet_GUILD_NAME : PacketAuth
{
	public long guild_idx;
	public string guild_name;

	public Packet_GUILD_NAME()
	{
		CMD = PACKET_CMD.GUILD_NAME;
	}
}
