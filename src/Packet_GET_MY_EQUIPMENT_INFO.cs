/*
 * Packet tagged GET_MY_EQUIPMENT_INFO carrying equip_idx_list, a list of long indexes.
 */
using System.Collections.Generic;

public class Packet_GET_MY_EQUIPMENT_INFO : PacketAuth
{
	public List<long> equip_idx_list;

	public Packet_GET_MY_EQUIPMENT_INFO()
	{
		CMD = PACKET_CMD.GET_MY_EQUIPMENT_INFO;
	}
}
