/// <summary>
/// Packet tagged DEL_DUNGEON_BOARD identifying one board entry by lang, dungeon code and board_idx.
/// </summary>
public class Packet_DEL_DUNGEON_BOARD : PacketAuth
{
	public int lang;
	public string dg_code;
	public long board_idx;

	public Packet_DEL_DUNGEON_BOARD()
	{
		CMD = PACKET_CMD.DEL_DUNGEON_BOARD;
	}
}
