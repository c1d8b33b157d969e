/*
 * Carries friend_idx, friend_crs_idx, dg_code, combat_force, res_type and attack_team under CMD
 * REQ_START_GAME_GUILD; attack_team stays null until it is assigned.
 */
using System.Collections.Generic;

public class Packet_REQ_START_GAME_GUILD : PacketAuth
{
	public long friend_idx;
	public string dg_code;
	public int combat_force;
	public int res_type;
	public long friend_crs_idx;
	public List<long> attack_team;

	public Packet_REQ_START_GAME_GUILD()
	{
		CMD = PACKET_CMD.REQ_START_GAME_GUILD;
	}
}
