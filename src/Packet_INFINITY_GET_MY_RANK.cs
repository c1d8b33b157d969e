/// <summary>
/// Packet tagged INFINITY_GET_MY_RANK whose only payload is a short req_type.
/// </summary>
public class Packet_INFINITY_GET_MY_RANK : PacketAuth
{
	public short req_type;

	public Packet_INFINITY_GET_MY_RANK()
	{
		CMD = PACKET_CMD.INFINITY_GET_MY_RANK;
	}
}
