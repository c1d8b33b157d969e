/// <summary>
/// Extends Packet_GAME_RESULT_BASE with a win flag, score bonus, replay data and dungeon_key,
/// tagged NIGHTMARE_RESULT_GAME.
/// </summary>
public class Packet_NIGHTMARE_RESULT_GAME : Packet_GAME_RESULT_BASE
{
	public bool is_win;
	public int score_bonus;
	public string replay_data;
	public int dungeon_key;

	public Packet_NIGHTMARE_RESULT_GAME()
	{
		CMD = PACKET_CMD.NIGHTMARE_RESULT_GAME;
	}
}
