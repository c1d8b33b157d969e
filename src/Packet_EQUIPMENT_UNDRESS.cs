/// <summary>
/// Packet tagged EQUIPMENT_UNDRESS carrying one crs_idx, a grade_list array and a shop_code.
/// </summary>
public class Packet_EQUIPMENT_UNDRESS : PacketAuth
{
	public long crs_idx;
	public long[] grade_list;
	public string shop_code;

	public Packet_EQUIPMENT_UNDRESS()
	{
		CMD = PACKET_CMD.EQUIPMENT_UNDRESS;
	}
}
