/*
 * Carries opp_lord_idx and attack_team under CMD REQ_START_FRIENDLYPVP; attack_team stays null
 * until it is assigned.
 */
using System.Collections.Generic;

public class Packet_REQ_START_FRIENDLYPVP : PacketAuth
{
	public long opp_lord_idx;
	public List<long> attack_team;

	public Packet_REQ_START_FRIENDLYPVP()
	{
		CMD = PACKET_CMD.REQ_START_FRIENDLYPVP;
	}
}
