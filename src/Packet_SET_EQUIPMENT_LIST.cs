/*
 * Is the list form of Packet_SET_EQUIPMENT, under CMD SET_EQUIPMENT_LIST: it carries crs_idx,
 * use_jewelry, shop_code and equip_idx_list, which stays null until it is assigned.
 */
using System.Collections.Generic;

public class Packet_SET_EQUIPMENT_LIST : PacketAuth
{
	public long crs_idx;
	public List<long> equip_idx_list;
	public bool use_jewelry;
	public string shop_code;

	public Packet_SET_EQUIPMENT_LIST()
	{
		CMD = PACKET_CMD.SET_EQUIPMENT_LIST;
	}
}
