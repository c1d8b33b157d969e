/// <summary>
/// Carries a byte slot_pos, region_code, my_crs_idx and the friend_idx and friend_code arrays under
/// CMD START_EXPEDITION.
/// </summary>
public class Packet_START_EXPEDITION : PacketAuth
{
	public byte slot_pos;
	public string region_code;
	public long my_crs_idx;
	public long[] friend_idx;
	public string[] friend_code;

	public Packet_START_EXPEDITION()
	{
		CMD = PACKET_CMD.START_EXPEDITION;
	}
}
