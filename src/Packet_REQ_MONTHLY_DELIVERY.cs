/// <summary>
/// Has no payload; the constructor sets CMD to REQ_MONTHLY_DELIVERY.
/// </summary>
public class Packet_REQ_MONTHLY_DELIVERY : PacketAuth
{
	public Packet_REQ_MONTHLY_DELIVERY()
	{
		CMD = PACKET_CMD.REQ_MONTHLY_DELIVERY;
	}
}
