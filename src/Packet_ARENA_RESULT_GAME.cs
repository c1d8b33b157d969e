/// <summary>
/// Packet tagged ARENA_RESULT_GAME that reports dungeon code and key, week number, win flag, score
/// bonus and replay_data.
/// </summary>
public class Packet_ARENA_RESULT_GAME : PacketAuth
{
	public string dg_code;
	public int dungeon_key;
	public int week_no;
	public bool is_win;
	public int score_bonus;
	public string replay_data;

	public Packet_ARENA_RESULT_GAME()
	{
		CMD = PACKET_CMD.ARENA_RESULT_GAME;
	}
}
