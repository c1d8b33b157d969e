/*
 * Packet tagged EQUIPMENT_OPTION_CHANGE carrying a base_idx and lock_list, a list of short values.
 */
using System.Collections.Generic;

public class Packet_EQUIPMENT_OPTION_CHANGE : PacketAuth
{
	public long base_idx;
	public List<short> lock_list;

	public Packet_EQUIPMENT_OPTION_CHANGE()
	{
		CMD = PACKET_CMD.EQUIPMENT_OPTION_CHANGE;
	}
}
