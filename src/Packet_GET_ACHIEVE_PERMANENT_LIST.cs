/// <summary>
/// Packet tagged GET_ACHIEVE_PERMANENT_LIST whose only payload is the integer acv_tap.
/// </summary>
public class Packet_GET_ACHIEVE_PERMANENT_LIST : PacketAuth
{
	public int acv_tap;

	public Packet_GET_ACHIEVE_PERMANENT_LIST()
	{
		CMD = PACKET_CMD.GET_ACHIEVE_PERMANENT_LIST;
	}
}
