/// <summary>
/// Carries req_lord_idx; the constructor sets CMD to VISIT_FRIEND.
/// </summary>
public class Packet_VISIT_FRIEND : PacketAuth
{
	public long req_lord_idx;

	public Packet_VISIT_FRIEND()
	{
		CMD = PACKET_CMD.VISIT_FRIEND;
	}
}
