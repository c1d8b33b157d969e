/*
 * Packet tagged EQUIPMENT_DISASSEMBLE carrying equip_list, a list of long equipment indexes.
 */
using System.Collections.Generic;

public class Packet_EQUIPMENT_DISASSEMBLE : PacketAuth
{
	public List<long> equip_list;

	public Packet_EQUIPMENT_DISASSEMBLE()
	{
		CMD = PACKET_CMD.EQUIPMENT_DISASSEMBLE;
	}
}
