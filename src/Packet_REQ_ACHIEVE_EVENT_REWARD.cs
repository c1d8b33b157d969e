/// <summary>
/// Packet tagged REQ_ACHIEVE_EVENT_REWARD pairing an integer event_id with an eacv_code string.
/// </summary>
public class Packet_REQ_ACHIEVE_EVENT_REWARD : PacketAuth
{
	public int event_id;
	public string eacv_code;

	public Packet_REQ_ACHIEVE_EVENT_REWARD()
	{
		CMD = PACKET_CMD.REQ_ACHIEVE_EVENT_REWARD;
	}
}
