/*
 * Packet tagged CLEAR_TUTORIAL carrying a tutorial code, four long indexes and a list of
 * ReqOpenMastery entries.
 */
using System.Collections.Generic;

public class Packet_CLEAR_TUTORIAL : PacketAuth
{
	public string tutorial_code;
	public long pt_crs_idx;
	public long crs_idx;
	public long potential_idx;
	public long ex_idx;
	/// <summary>
	/// Left unassigned by the constructor, so it stays null until a caller sets it.
	/// </summary>
	public List<ReqOpenMastery> open_codes;

	public Packet_CLEAR_TUTORIAL()
	{
		CMD = PACKET_CMD.CLEAR_TUTORIAL;
	}
}
