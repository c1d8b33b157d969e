/// <summary>
/// Carries crs_idx, potential_idx, potential_multi_idx and selected_num; the constructor sets CMD
/// to SELLECT_GRADEUP_MULTI_CREATURE.
/// </summary>
public class Packet_SELECT_GRADEUP_MULTI_CREATURE : PacketAuth
{
	public long crs_idx;
	public long potential_idx;
	public long potential_multi_idx;
	public int selected_num;

	public Packet_SELECT_GRADEUP_MULTI_CREATURE()
	{
		CMD = PACKET_CMD.SELLECT_GRADEUP_MULTI_CREATURE;
	}
}
