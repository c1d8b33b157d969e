/// <summary>
/// Packet tagged REGISTER_DUNGEON_BOARD carrying lang, a dungeon code and a content string.
/// </summary>
public class Packet_REGISTER_DUNGEON_BOARD : PacketAuth
{
	public int lang;
	public string dg_code;
	public string content;

	public Packet_REGISTER_DUNGEON_BOARD()
	{
		CMD = PACKET_CMD.REGISTER_DUNGEON_BOARD;
	}
}
