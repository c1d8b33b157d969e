/// <summary>
/// Packet tagged EQUIPMENT_AUTO_GRADEUP carrying a base_idx and an integer set_enchant_cnt.
/// </summary>
public class Packet_EQUIPMENT_AUTO_GRADEUP : PacketAuth
{
	public long base_idx;
	public int set_enchant_cnt;

	public Packet_EQUIPMENT_AUTO_GRADEUP()
	{
		CMD = PACKET_CMD.EQUIPMENT_AUTO_GRADEUP;
	}
}
