/// <summary>
/// Packet tagged EQUIPMENT_SWAP carrying two crs indexes, a grade_list array and a shop_code.
/// </summary>
public class Packet_EQUIPMENT_SWAP : PacketAuth
{
	public long crs_idx_01;
	public long crs_idx_02;
	public long[] grade_list;
	public string shop_code;

	public Packet_EQUIPMENT_SWAP()
	{
		CMD = PACKET_CMD.EQUIPMENT_SWAP;
	}
}
