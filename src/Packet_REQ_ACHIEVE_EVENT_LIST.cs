/// <summary>
/// Carries no fields; its constructor only sets CMD to REQ_ACHIEVE_EVENT_LIST.
/// </summary>
public class Packet_REQ_ACHIEVE_EVENT_LIST : PacketAuth
{
	public Packet_REQ_ACHIEVE_EVENT_LIST()
	{
		CMD = PACKET_CMD.REQ_ACHIEVE_EVENT_LIST;
	}
}
