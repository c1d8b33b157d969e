/// <summary>
/// Packet tagged LOG_SHOP_BIRTHDAY whose only payload is a birthday string.
/// </summary>
public class Packet_LOG_SHOP_BIRTHDAY : PacketAuth
{
	public string birthday;

	public Packet_LOG_SHOP_BIRTHDAY()
	{
		CMD = PACKET_CMD.LOG_SHOP_BIRTHDAY;
	}
}
