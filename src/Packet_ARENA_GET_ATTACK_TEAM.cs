/// <summary>
/// Carries no fields; its constructor only sets CMD to ARENA_GET_ATTACK_TEAM.
/// </summary>
public class Packet_ARENA_GET_ATTACK_TEAM : PacketAuth
{
	public Packet_ARENA_GET_ATTACK_TEAM()
	{
		CMD = PACKET_CMD.ARENA_GET_ATTACK_TEAM;
	}
}
