/*
 * Carries opp_lord_idx, stage, dg_code and attack_team under CMD REQ_STAGE_START; attack_team
 * stays null until it is assigned.
 */
using System.Collections.Generic;

public class Packet_REQ_STAGE_START : PacketAuth
{
	public long opp_lord_idx;
	public int stage;
	public string dg_code;
	public List<long> attack_team;

	public Packet_REQ_STAGE_START()
	{
		CMD = PACKET_CMD.REQ_STAGE_START;
	}
}
