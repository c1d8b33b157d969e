/*
 * Carries recv_friend_list, which stays null until it is assigned, and item_type under CMD
 * SEND_MAIL.
 */
using System.Collections.Generic;

public class Packet_SEND_MAIL : PacketAuth
{
	public List<long> recv_friend_list;
	public int item_type;

	public Packet_SEND_MAIL()
	{
		CMD = PACKET_CMD.SEND_MAIL;
	}
}
