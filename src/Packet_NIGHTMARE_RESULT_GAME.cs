public class Packet_NIGHTMARE_RESULT_GAME : PacketAuth
{
	public bool is_win;
	public int score_bonus;
	public string replay_data;
	public int dungeon_key;
	public ClearStageInfo clear_stage;

	public Packet_NIGHTMARE_RESULT_GAME()
	{
		CMD = PACKET_CMD.NIGHTMARE_RESULT_GAME;
	}
}
