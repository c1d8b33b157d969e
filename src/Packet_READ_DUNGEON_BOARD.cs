/// <summary>
/// Packet tagged READ_DUNGEON_BOARD identifying one board entry by lang, dungeon code and
/// board_idx.
/// </summary>
public class Packet_READ_DUNGEON_BOARD : PacketAuth
{
	public int lang;
	public string dg_code;
	public long board_idx;

	public Packet_READ_DUNGEON_BOARD()
	{
		CMD = PACKET_CMD.READ_DUNGEON_BOARD;
	}
}
