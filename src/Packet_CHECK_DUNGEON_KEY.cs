/// <summary>
/// Packet tagged CHECK_DUNGEON_KEY pairing a dungeon code with an integer dungeon_key.
/// </summary>
public class Packet_CHECK_DUNGEON_KEY : PacketAuth
{
	public string dg_code;
	public int dungeon_key;

	public Packet_CHECK_DUNGEON_KEY()
	{
		CMD = PACKET_CMD.CHECK_DUNGEON_KEY;
	}
}
