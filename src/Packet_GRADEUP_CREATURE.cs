/// <summary>
/// Packet tagged GRADEUP_CREATURE carrying an origin_idx and a potential_idx, both long.
/// </summary>
public class Packet_GRADEUP_CREATURE : PacketAuth
{
	public long origin_idx;
	public long potential_idx;

	public Packet_GRADEUP_CREATURE()
	{
		CMD = PACKET_CMD.GRADEUP_CREATURE;
	}
}
