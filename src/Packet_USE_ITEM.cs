/// <summary>
/// Carries item_code; the constructor sets CMD to USE_ITEM.
/// </summary>
public class Packet_USE_ITEM : PacketAuth
{
	public string item_code;

	public Packet_USE_ITEM()
	{
		CMD = PACKET_CMD.USE_ITEM;
	}
}
