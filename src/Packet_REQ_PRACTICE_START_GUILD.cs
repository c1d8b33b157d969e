/*
 * Carries friend, dungeon, force and team fields under CMD REQ_PRACTICE_START_GUILD. It has the
 * same fields as Packet_REQ_START_GAME_GUILD, and attack_team stays null until it is assigned.
 */
using System.Collections.Generic;

public class Packet_REQ_PRACTICE_START_GUILD : PacketAuth
{
	public long friend_idx;
	public string dg_code;
	public int combat_force;
	public int res_type;
	public long friend_crs_idx;
	public List<long> attack_team;

	public Packet_REQ_PRACTICE_START_GUILD()
	{
		CMD = PACKET_CMD.REQ_PRACTICE_START_GUILD;
	}
}
