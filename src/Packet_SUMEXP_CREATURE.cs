/*
 * Carries origin_idx and stuff_idx_list under CMD SUMEXP_CREATURE; stuff_idx_list stays null until
 * it is assigned.
 */
using System.Collections.Generic;

public class Packet_SUMEXP_CREATURE : PacketAuth
{
	public long origin_idx;
	public List<long> stuff_idx_list;

	public Packet_SUMEXP_CREATURE()
	{
		CMD = PACKET_CMD.SUMEXP_CREATURE;
	}
}
