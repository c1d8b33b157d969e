/// <summary>
/// Packet tagged CHECK_DUNGEON_KEY_DEFENCE carrying a dungeon code, dg_key and an integer wave
/// count.
/// </summary>
public class Packet_CHECK_DUNGEON_KEY_DEFENCE : PacketAuth
{
	public string dg_code;
	public int dg_key;
	public int wave_count;

	public Packet_CHECK_DUNGEON_KEY_DEFENCE()
	{
		CMD = PACKET_CMD.CHECK_DUNGEON_KEY_DEFENCE;
	}
}
