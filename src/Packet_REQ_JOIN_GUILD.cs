/// <summary>
/// Carries guild_idx; the constructor sets CMD to REQ_JOIN_GUILD.
/// </summary>
public class Packet_REQ_JOIN_GUILD : PacketAuth
{
	public long guild_idx;

	public Packet_REQ_JOIN_GUILD()
	{
		CMD = PACKET_CMD.REQ_JOIN_GUILD;
	}
}
