/// <summary>
/// Carries shop_code; the constructor sets CMD to SHOP_ENABLE_BUY.
/// </summary>
public class Packet_SHOP_ENABLE_BUY : PacketAuth
{
	public string shop_code;

	public Packet_SHOP_ENABLE_BUY()
	{
		CMD = PACKET_CMD.SHOP_ENABLE_BUY;
	}
}
