/// <summary>
/// Carries popup_code and the expired flag under CMD SET_MY_SHOP_POPUP_INFO.
/// </summary>
public class Packet_SET_MY_SHOP_POPUP_INFO : PacketAuth
{
	public int popup_code;
	public bool expired;

	public Packet_SET_MY_SHOP_POPUP_INFO()
	{
		CMD = PACKET_CMD.SET_MY_SHOP_POPUP_INFO;
	}
}
