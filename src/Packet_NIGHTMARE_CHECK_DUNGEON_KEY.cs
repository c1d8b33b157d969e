/// <summary>
/// Packet tagged NIGHTMARE_CHECK_DUNGEON_KEY pairing a dungeon code with an integer dungeon_key.
/// </summary>
public class Packet_NIGHTMARE_CHECK_DUNGEON_KEY : PacketAuth
{
	public string dg_code;
	public int dungeon_key;

	public Packet_NIGHTMARE_CHECK_DUNGEON_KEY()
	{
		CMD = PACKET_CMD.NIGHTMARE_CHECK_DUNGEON_KEY;
	}
}
