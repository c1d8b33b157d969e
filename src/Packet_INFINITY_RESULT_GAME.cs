/// <summary>
/// Extends Packet_GAME_RESULT_BASE under INFINITY_RESULT_GAME; unlike the other result packets
/// shown, is_win is an int here, not a bool.
/// </summary>
public class Packet_INFINITY_RESULT_GAME : Packet_GAME_RESULT_BASE
{
	public int yymm;
	public string dg_code;
	public int dungeon_key;
	public int is_win;
	public int kill_count;
	public int now_lord_gauge;
	public int score_bonus;
	public string replay_data;

	public Packet_INFINITY_RESULT_GAME()
	{
		CMD = PACKET_CMD.INFINITY_RESULT_GAME;
	}
}
