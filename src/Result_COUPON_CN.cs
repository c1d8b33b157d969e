/// <summary>
/// Result carrying a single shop code string beyond the base fields.
/// </summary>
public class Result_COUPON_CN: ResultPacket
{
	public string shop_code;
}
