/// <summary>
/// Carries shop_code and buy_count; the constructor sets CMD to SHOP_BUY_CONTENTS.
/// </summary>
public class Packet_SHOP_BUY_CONTENTS : PacketAuth
{
	public string shop_code;
	public int buy_count;

	public Packet_SHOP_BUY_CONTENTS()
	{
		CMD = PACKET_CMD.SHOP_BUY_CONTENTS;
	}
}
