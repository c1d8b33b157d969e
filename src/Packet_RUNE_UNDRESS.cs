/// <summary>
/// Carries crs_idx, slot_list and shop_code; the constructor sets CMD to RUNE_UNDRESS.
/// </summary>
public class Packet_RUNE_UNDRESS : PacketAuth
{
	public long crs_idx;
	public int[] slot_list;
	public string shop_code;

	public Packet_RUNE_UNDRESS()
	{
		CMD = PACKET_CMD.RUNE_UNDRESS;
	}
}
