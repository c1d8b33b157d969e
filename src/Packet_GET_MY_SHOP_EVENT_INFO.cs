/// <summary>
/// Carries no fields; its constructor only sets CMD to GET_MY_SHOP_EVENT_INFO.
/// </summary>
public class Packet_GET_MY_SHOP_EVENT_INFO : PacketAuth
{
	public Packet_GET_MY_SHOP_EVENT_INFO()
	{
		CMD = PACKET_CMD.GET_MY_SHOP_EVENT_INFO;
	}
}
