/// <summary>
/// Extends Packet_GAME_RESULT_BASE, inheriting clear_stage, and adds key, win, gauge, kill, bonus
/// and replay fields under GAME_RESULT.
/// </summary>
public class Packet_GAME_RESULT : Packet_GAME_RESULT_BASE
{
	public int dungeon_key;
	public bool is_win;
	public int now_lord_gauge;
	public int kill_count;
	public int score_bonus;
	public string replay_data;

	public Packet_GAME_RESULT()
	{
		CMD = PACKET_CMD.GAME_RESULT;
	}
}
