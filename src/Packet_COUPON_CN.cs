/// <summary>
/// Packet tagged COUPON_CN carrying a coupon_code string and a remote_ip string.
/// </summary>
public class Packet_COUPON_CN : PacketAuth
{
	public string coupon_code;
	public string remote_ip;

	public Packet_COUPON_CN()
	{
		CMD = PACKET_CMD.COUPON_CN;
	}
}
