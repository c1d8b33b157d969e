/// <summary>
/// Carries manage_idx, selected_lord_idx and guild_message under CMD REQ_MANAGE_GUILD.
/// </summary>
public class Packet_REQ_MANAGE_GUILD : PacketAuth
{
	public int manage_idx;
	public long selected_lord_idx;
	public string guild_message;

	public Packet_REQ_MANAGE_GUILD()
	{
		CMD = PACKET_CMD.REQ_MANAGE_GUILD;
	}
}
