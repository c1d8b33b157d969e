/*
 * Carries acv_code_list, which stays null until it is assigned, under CMD REQ_REWARD_ACHIEVE_ALL.
 */
using System.Collections.Generic;

public class Packet_REQ_REWARD_ACHIEVE_ALL : PacketAuth
{
	public List<string> acv_code_list;

	public Packet_REQ_REWARD_ACHIEVE_ALL()
	{
		CMD = PACKET_CMD.REQ_REWARD_ACHIEVE_ALL;
	}
}
