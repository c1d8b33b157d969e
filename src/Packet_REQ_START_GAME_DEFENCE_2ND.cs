/*
 * Carries dg_code, dg_key, friend_idx, friend_force, combat_force, buff_event_no and attack_team
 * under CMD REQ_START_GAME_DEFENCE_2ND; both lists stay null until they are assigned.
 */
using System.Collections.Generic;

public class Packet_REQ_START_GAME_DEFENCE_2ND : PacketAuth
{
	public string dg_code;
	public int dg_key;
	public long friend_idx;
	public int combat_force;
	public List<int> buff_event_no;
	public int friend_force;
	public List<long> attack_team;

	public Packet_REQ_START_GAME_DEFENCE_2ND()
	{
		CMD = PACKET_CMD.REQ_START_GAME_DEFENCE_2ND;
	}
}
