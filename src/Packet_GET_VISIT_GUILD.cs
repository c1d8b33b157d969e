/// <summary>
/// Packet tagged GET_VISIT_GUILD whose only payload is a long guild_idx.
/// </summary>
public class Packet_GET_VISIT_GUILD : PacketAuth
{
	public long guild_idx;

	public Packet_GET_VISIT_GUILD()
	{
		CMD = PACKET_CMD.GET_VISIT_GUILD;
	}
}
