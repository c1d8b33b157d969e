/// <summary>
/// Carries store_id plus the platform_id, appid, shop_code and uid strings under CMD REQ_SHOP_INIT.
/// </summary>
public class Packet_REQ_SHOP_INIT : PacketAuth
{
	public int store_id;
	public string platform_id;
	public string appid;
	public string shop_code;
	public string uid;

	public Packet_REQ_SHOP_INIT()
	{
		CMD = PACKET_CMD.REQ_SHOP_INIT;
	}
}
