/// <summary>
/// Carries req_lord_idx; the constructor sets CMD to REQ_ADD_FRIEND.
/// </summary>
public class Packet_REQ_ADD_FRIEND : PacketAuth
{
	public long req_lord_idx;

	public Packet_REQ_ADD_FRIEND()
	{
		CMD = PACKET_CMD.REQ_ADD_FRIEND;
	}
}
