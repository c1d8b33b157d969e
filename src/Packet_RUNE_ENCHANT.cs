/// <summary>
/// Carries base_idx; the constructor sets CMD to RUNE_ENCHANT.
/// </summary>
public class Packet_RUNE_ENCHANT : PacketAuth
{
	public long base_idx;

	public Packet_RUNE_ENCHANT()
	{
		CMD = PACKET_CMD.RUNE_ENCHANT;
	}
}
