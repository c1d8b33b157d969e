/// <summary>
/// Carries idx; the constructor sets CMD to EVENT_BUFF_INFO.
/// </summary>
public class Packet_REQ_BUFF_EVENT : PacketAuth
{
	public int idx;

	public Packet_REQ_BUFF_EVENT()
	{
		CMD = PACKET_CMD.EVENT_BUFF_INFO;
	}
}
