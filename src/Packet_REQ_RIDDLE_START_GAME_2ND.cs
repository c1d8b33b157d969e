/*
 * Carries dg_code, dg_key, friend_idx, combat_force, buff_event_no, attack_team and mail_idx under
 * CMD RIDDLE_START_GAME_2ND; both lists stay null until they are assigned.
 */
using System.Collections.Generic;

public class Packet_REQ_RIDDLE_START_GAME_2ND : PacketAuth
{
	public string dg_code;
	public int dg_key;
	public long friend_idx;
	public int combat_force;
	public List<int> buff_event_no;
	public List<long> attack_team;
	public long mail_idx;

	public Packet_REQ_RIDDLE_START_GAME_2ND()
	{
		CMD = PACKET_CMD.RIDDLE_START_GAME_2ND;
	}
}
