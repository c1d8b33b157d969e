/// <summary>
/// Carries two crs_idx values, slot_list and shop_code under CMD RUNE_SWAP.
/// </summary>
public class Packet_RUNE_SWAP : PacketAuth
{
	public long crs_idx_01;
	public long crs_idx_02;
	public int[] slot_list;
	public string shop_code;

	public Packet_RUNE_SWAP()
	{
		CMD = PACKET_CMD.RUNE_SWAP;
	}
}
