/// <summary>
/// Packet tagged REQ_ACHIEVE_EVENT_GET_CHOICE whose only payload is an integer event_id.
/// </summary>
public class Packet_REQ_ACHIEVE_EVENT_GET_CHOICE : PacketAuth
{
	public int event_id;

	public Packet_REQ_ACHIEVE_EVENT_GET_CHOICE()
	{
		CMD = PACKET_CMD.REQ_ACHIEVE_EVENT_GET_CHOICE;
	}
}
