/// <summary>
/// Packet tagged GET_ARENA_LIST carrying week_no and system_arena_update_idx as integers.
/// </summary>
public class Packet_GET_ARENA_LIST : PacketAuth
{
	public int week_no;
	public int system_arena_update_idx;

	public Packet_GET_ARENA_LIST()
	{
		CMD = PACKET_CMD.GET_ARENA_LIST;
	}
}
