/// <summary>
/// Has no payload; the constructor sets CMD to REQ_ONLINE_EVENT_DATA.
/// </summary>
public class Packet_REQ_ONLINE_EVENT_DATA : PacketAuth
{
	public Packet_REQ_ONLINE_EVENT_DATA()
	{
		CMD = PACKET_CMD.REQ_ONLINE_EVENT_DATA;
	}
}
