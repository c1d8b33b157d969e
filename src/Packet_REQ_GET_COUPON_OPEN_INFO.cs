/// <summary>
/// Has no payload; the constructor sets CMD to GET_COUPON_OPEN_INFO.
/// </summary>
public class Packet_REQ_GET_COUPON_OPEN_INFO : PacketAuth
{
	public Packet_REQ_GET_COUPON_OPEN_INFO()
	{
		CMD = PACKET_CMD.GET_COUPON_OPEN_INFO;
	}
}
