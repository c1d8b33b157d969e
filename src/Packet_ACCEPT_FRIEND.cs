/// <summary>
/// Packet whose constructor sets CMD to ACCEPT_FRIEND; carries list_idx, friend_idx and an accept
/// flag.
/// </summary>
public class Packet_ACCEPT_FRIEND : PacketAuth
{
	public long list_idx;
	public long friend_idx;
	public bool accept;

	public Packet_ACCEPT_FRIEND()
	{
		CMD = PACKET_CMD.ACCEPT_FRIEND;
	}
}
