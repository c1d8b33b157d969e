/*
 * Packet tagged OPEN_MASTERY whose only payload is a list of ReqOpenMastery entries.
 */
using System.Collections.Generic;

public class Packet_OPEN_MASTERY : PacketAuth
{
	public List<ReqOpenMastery> open_codes;

	public Packet_OPEN_MASTERY()
	{
		CMD = PACKET_CMD.OPEN_MASTERY;
	}
}
