/// <summary>
/// Carries reset_idx; the constructor sets CMD to RESET_MASTERY.
/// </summary>
public class Packet_RESET_MASTERY : PacketAuth
{
	public long reset_idx;

	public Packet_RESET_MASTERY()
	{
		CMD = PACKET_CMD.RESET_MASTERY;
	}
}
