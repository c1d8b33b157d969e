/// <summary>
/// Carries dungeon_key, now_lord_gauge, clear_stage, score_bonus, replay_data and an int is_auto
/// under CMD REQ_RESULT_GAME_DEFENCE; clear_stage starts non-null.
/// </summary>
public class Packet_REQ_RESULT_GAME_DEFENCE : PacketAuth
{
	public int dungeon_key;
	public int now_lord_gauge;
	public ClearStageInfo clear_stage = new ClearStageInfo();
	public int score_bonus;
	public string replay_data;
	public int is_auto;

	public Packet_REQ_RESULT_GAME_DEFENCE()
	{
		CMD = PACKET_CMD.REQ_RESULT_GAME_DEFENCE;
	}
}
