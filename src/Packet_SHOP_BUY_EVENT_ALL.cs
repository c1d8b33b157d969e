public class Packet_SHOP_BUY_EVENT_ALL : PacketAuth
{
	public Packet_SHOP_BUY_EVENT_ALL()
	{
		CMD = PACKET_CMD.SHOP_BUY_EVENT_ALL;
	}
}
