/// <summary>
/// Carries sg_idx and item_idx; the constructor sets CMD to SOULGEAR_ENCHANT.
/// </summary>
public class Packet_SOULGEAR_ENCHANT : PacketAuth
{
	public long sg_idx;
	public long item_idx;

	public Packet_SOULGEAR_ENCHANT()
	{
		CMD = PACKET_CMD.SOULGEAR_ENCHANT;
	}
}
