/// <summary>
/// Carries crs_idx and potential_idx under CMD SELECT_GRADEUP_CREATURE.
/// </summary>
public class Packet_SELECT_GRADEUP_CREATURE : PacketAuth
{
	public long crs_idx;
	public long potential_idx;

	public Packet_SELECT_GRADEUP_CREATURE()
	{
		CMD = PACKET_CMD.SELECT_GRADEUP_CREATURE;
	}
}
