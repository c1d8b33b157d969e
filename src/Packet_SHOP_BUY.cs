/// <summary>
/// Carries shop_code, nick_name, event_id, event_no, buy_count, region_code and dungeon_code under
/// CMD SHOP_BUY.
/// </summary>
public class Packet_SHOP_BUY : PacketAuth
{
	public string shop_code;
	public string nick_name;
	public int event_id;
	public int buy_count;
	public int event_no;
	public string region_code;
	public string dungeon_code;

	public Packet_SHOP_BUY()
	{
		CMD = PACKET_CMD.SHOP_BUY;
	}
}
