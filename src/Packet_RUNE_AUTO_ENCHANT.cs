/// <summary>
/// Carries base_idx and set_enchant_cnt under CMD RUNE_AUTO_ENCHANT.
/// </summary>
public class Packet_RUNE_AUTO_ENCHANT : PacketAuth
{
	public long base_idx;
	public int set_enchant_cnt;

	public Packet_RUNE_AUTO_ENCHANT()
	{
		CMD = PACKET_CMD.RUNE_AUTO_ENCHANT;
	}
}
