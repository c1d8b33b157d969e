/// <summary>
/// Carries look_for_nick; the constructor sets CMD to REQ_SEARCH_FRIEND.
/// </summary>
public class Packet_REQ_SEARCH_FRIEND : PacketAuth
{
	public string look_for_nick;

	public Packet_REQ_SEARCH_FRIEND()
	{
		CMD = PACKET_CMD.REQ_SEARCH_FRIEND;
	}
}
