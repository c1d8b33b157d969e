/// <summary>
/// Carries dungeon_key, is_win, now_lord_gauge, kill_count, score_bonus, replay_data and a
/// clear_stage that starts non-null, under CMD RIDDLE_GAME_RESULT; it has the same fields as
/// Packet_TOG_RESULT_GAME.
/// </summary>
public class Packet_REQ_RIDDLE_GAME_RESULT : PacketAuth
{
	public int dungeon_key;
	public bool is_win;
	public int now_lord_gauge;
	public ClearStageInfo clear_stage = new ClearStageInfo();
	public int kill_count;
	public int score_bonus;
	public string replay_data;

	public Packet_REQ_RIDDLE_GAME_RESULT()
	{
		CMD = PACKET_CMD.RIDDLE_GAME_RESULT;
	}
}
