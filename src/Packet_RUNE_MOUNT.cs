/// <summary>
/// Carries crs_idx and rune_idx; the constructor sets CMD to RUNE_MOUNT.
/// </summary>
public class Packet_RUNE_MOUNT : PacketAuth
{
	public long crs_idx;
	public long rune_idx;

	public Packet_RUNE_MOUNT()
	{
		CMD = PACKET_CMD.RUNE_MOUNT;
	}
}
