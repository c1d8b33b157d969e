/// <summary>
/// Carries no fields; its constructor only sets CMD to GET_FRIEND_REQ_LIST.
/// </summary>
public class Packet_GET_FRIEND_REQ_LIST : PacketAuth
{
	public Packet_GET_FRIEND_REQ_LIST()
	{
		CMD = PACKET_CMD.GET_FRIEND_REQ_LIST;
	}
}
