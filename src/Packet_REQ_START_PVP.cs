/*
 * Carries opp_lord_idx, is_revenge and attack_team under CMD REQ_START_PVP; attack_team stays null
 * until it is assigned.
 */
using System.Collections.Generic;

public class Packet_REQ_START_PVP : PacketAuth
{
	public long opp_lord_idx;
	public bool is_revenge;
	public List<long> attack_team;

	public Packet_REQ_START_PVP()
	{
		CMD = PACKET_CMD.REQ_START_PVP;
	}
}
