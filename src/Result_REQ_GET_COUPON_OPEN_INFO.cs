/// <summary>
/// Result carrying a single is_open flag for coupon opening info.
/// </summary>
public class Result_REQ_GET_COUPON_OPEN_INFO : ResultPacket
{
	public bool is_open;
}
