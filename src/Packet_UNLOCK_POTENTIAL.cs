/// <summary>
/// Carries origin_idx and potential_idx under CMD UNLOCK_POTENTIAL.
/// </summary>
public class Packet_UNLOCK_POTENTIAL : PacketAuth
{
	public long origin_idx;
	public long potential_idx;

	public Packet_UNLOCK_POTENTIAL()
	{
		CMD = PACKET_CMD.UNLOCK_POTENTIAL;
	}
}
