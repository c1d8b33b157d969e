/// <summary>
/// Packet tagged LIKEIT_DUNGEON_BOARD carrying lang, a dungeon code, board_idx and a BoardLike
/// value.
/// </summary>
public class Packet_LIKEIT_DUNGEON_BOARD : PacketAuth
{
	public int lang;
	public string dg_code;
	public long board_idx;
	public BoardLike like;

	public Packet_LIKEIT_DUNGEON_BOARD()
	{
		CMD = PACKET_CMD.LIKEIT_DUNGEON_BOARD;
	}
}
