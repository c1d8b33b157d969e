/// <summary>
/// Inherits every field from Packet_SWEEP and only sets CMD to DUNGEON_SWEEP.
/// </summary>
public class Packet_DUNGEON_SWEEP : Packet_SWEEP
{
	public Packet_DUNGEON_SWEEP()
	{
		CMD = PACKET_CMD.DUNGEON_SWEEP;
	}
}
