/// <summary>
/// Carries rune_idx and the is_lock flag under CMD RUNE_LOCK.
/// </summary>
public class Packet_RUNE_LOCK : PacketAuth
{
	public long rune_idx;
	public bool is_lock;

	public Packet_RUNE_LOCK()
	{
		CMD = PACKET_CMD.RUNE_LOCK;
	}
}
