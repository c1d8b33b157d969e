/// <summary>
/// Packet tagged GET_SHOP_LIST whose only payload is an integer shop_time_idx.
/// </summary>
public class Packet_GET_SHOP_LIST : PacketAuth
{
	public int shop_time_idx;

	public Packet_GET_SHOP_LIST()
	{
		CMD = PACKET_CMD.GET_SHOP_LIST;
	}
}
