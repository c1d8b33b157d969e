/*
 * Carries a stage battle's outcome under CMD REQ_STAGE_RESULT: dungeon code and key, gauge, win
 * flag, stage, opp_combat_force, score_bonus and replay_data, plus my_heroes, which stays null
 * until it is assigned.
 */
using System.Collections.Generic;

public class Packet_REQ_STAGE_RESULT : PacketAuth
{
	public string dg_code;
	public int dungeon_key;
	public int now_lord_gauge;
	public bool is_win;
	public int stage;
	public int opp_combat_force;
	public List<HeroesInfo> my_heroes;
	public int score_bonus;
	public string replay_data;

	public Packet_REQ_STAGE_RESULT()
	{
		CMD = PACKET_CMD.REQ_STAGE_RESULT;
	}
}
