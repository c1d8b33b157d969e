/*
 * Packet tagged READ_MAIL_ALL carrying read_list, a list of long mail indexes.
 */
using System.Collections.Generic;

public class Packet_READ_MAIL_ALL : PacketAuth
{
	public List<long> read_list;

	public Packet_READ_MAIL_ALL()
	{
		CMD = PACKET_CMD.READ_MAIL_ALL;
	}
}
