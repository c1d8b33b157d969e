/// <summary>
/// Has the same fields as Packet_REQ_RIDDLE_GAME_RESULT, including a clear_stage that starts
/// non-null, but is sent under CMD TOG_RESULT_GAME.
/// </summary>
public class Packet_TOG_RESULT_GAME : PacketAuth
{
	public int dungeon_key;
	public bool is_win;
	public int now_lord_gauge;
	public ClearStageInfo clear_stage = new ClearStageInfo();
	public int kill_count;
	public int score_bonus;
	public string replay_data;

	public Packet_TOG_RESULT_GAME()
	{
		CMD = PACKET_CMD.TOG_RESULT_GAME;
	}
}
