/// <summary>
/// Packet tagged CREATURE_TRANSCEND whose only payload is a single long crs_idx.
/// </summary>
public class Packet_CREATURE_TRANSCEND : PacketAuth
{
	public long crs_idx;

	public Packet_CREATURE_TRANSCEND()
	{
		CMD = PACKET_CMD.CREATURE_TRANSCEND;
	}
}
