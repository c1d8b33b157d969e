/// <summary>
/// Packet tagged REBIRTH_CREATURE_USE_ITEM pairing a crs_idx with an item_idx, both long.
/// </summary>
public class Packet_REBIRTH_CREATURE_USE_ITEM : PacketAuth
{
	public long crs_idx;
	public long item_idx;

	public Packet_REBIRTH_CREATURE_USE_ITEM()
	{
		CMD = PACKET_CMD.REBIRTH_CREATURE_USE_ITEM;
	}
}
