/// <summary>
/// Carries crs_idx and rollback_idx under CMD ROLLBACK_GRADEUP_CREATURE.
/// </summary>
public class Packet_ROLLBACK_GRADEUP_CREATURE : PacketAuth
{
	public long crs_idx;
	public long rollback_idx;

	public Packet_ROLLBACK_GRADEUP_CREATURE()
	{
		CMD = PACKET_CMD.ROLLBACK_GRADEUP_CREATURE;
	}
}
