/// <summary>
/// Carries dungeon_key, cycle_no, is_win, dg_code, a long score, ship_hp, score_bonus and
/// replay_data under CMD WORLDBOSS_RESULT_GAME.
/// </summary>
public class Packet_WORLDBOSS_RESULT_GAME : PacketAuth
{
	public int dungeon_key;
	public int cycle_no;
	public bool is_win;
	public string dg_code;
	public long score;
	public int ship_hp;
	public int score_bonus;
	public string replay_data;

	public Packet_WORLDBOSS_RESULT_GAME()
	{
		CMD = PACKET_CMD.WORLDBOSS_RESULT_GAME;
	}
}
