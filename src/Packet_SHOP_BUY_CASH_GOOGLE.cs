/// <summary>
/// Carries a purchase payload under CMD SHOP_BUY_CASH_GOOGLE: one int country and eleven strings,
/// among them shop_code, price, sign_data, product_id and uid.
/// </summary>
public class Packet_SHOP_BUY_CASH_GOOGLE : PacketAuth
{
	public int country;
	public string shop_code;
	public string code;
	public string price;
	public string sign_data;
	public string product_id;
	public string platform_id;
	public string appid;
	public string oid;
	public string rolename;
	public string rolelevel;
	public string uid;

	public Packet_SHOP_BUY_CASH_GOOGLE()
	{
		CMD = PACKET_CMD.SHOP_BUY_CASH_GOOGLE;
	}
}
