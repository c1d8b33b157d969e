/// <summary>
/// Packet tagged INFINITY_CHECK_DUNGEON_KEY pairing a dungeon code with an integer dg_key.
/// </summary>
public class Packet_INFINITY_CHECK_DUNGEON_KEY : PacketAuth
{
	public string dg_code;
	public int dg_key;

	public Packet_INFINITY_CHECK_DUNGEON_KEY()
	{
		CMD = PACKET_CMD.INFINITY_CHECK_DUNGEON_KEY;
	}
}
