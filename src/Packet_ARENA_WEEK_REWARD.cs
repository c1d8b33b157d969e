/// <summary>
/// Carries no fields; its constructor only sets CMD to ARENA_WEEK_REWARD.
/// </summary>
public class Packet_ARENA_WEEK_REWARD : PacketAuth
{
	public Packet_ARENA_WEEK_REWARD()
	{
		CMD = PACKET_CMD.ARENA_WEEK_REWARD;
	}
}
