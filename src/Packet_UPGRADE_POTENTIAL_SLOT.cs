/// <summary>
/// Carries origin_idx and potential_idx under CMD UPGRADE_POTENTIAL_SLOT.
/// </summary>
public class Packet_UPGRADE_POTENTIAL_SLOT : PacketAuth
{
	public long origin_idx;
	public long potential_idx;

	public Packet_UPGRADE_POTENTIAL_SLOT()
	{
		CMD = PACKET_CMD.UPGRADE_POTENTIAL_SLOT;
	}
}
