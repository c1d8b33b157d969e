/// <summary>
/// Carries req_list_idx and req_lord_idx; the constructor sets CMD to REQ_REMOVE_FRIEND.
/// </summary>
public class Packet_REQ_REMOVE_FRIEND : PacketAuth
{
	public long req_list_idx;
	public long req_lord_idx;

	public Packet_REQ_REMOVE_FRIEND()
	{
		CMD = PACKET_CMD.REQ_REMOVE_FRIEND;
	}
}
