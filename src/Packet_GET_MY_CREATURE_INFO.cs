/*
 * Packet tagged GET_MY_CREATURE_INFO carrying crs_idx_list, a list of long indexes.
 */
using System.Collections.Generic;

public class Packet_GET_MY_CREATURE_INFO : PacketAuth
{
	public List<long> crs_idx_list;

	public Packet_GET_MY_CREATURE_INFO()
	{
		CMD = PACKET_CMD.GET_MY_CREATURE_INFO;
	}
}
