/// <summary>
/// Packet tagged GET_BUY_CASH_AND_CN carrying an integer store_id plus platform_id, appid,
/// shop_code and poid strings.
/// </summary>
public class Packet_GET_BUY_CASH_AND_CN : PacketAuth
{
	public int store_id;
	public string platform_id;
	public string appid;
	public string shop_code;
	public string poid;

	public Packet_GET_BUY_CASH_AND_CN()
	{
		CMD = PACKET_CMD.GET_BUY_CASH_AND_CN;
	}
}
