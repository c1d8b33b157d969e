/// <summary>
/// Result carrying one order number as a long, zero by default.
/// </summary>
public class Result_REQ_SHOP_INIT : ResultPacket
{
	public long order_num = 0;
}
