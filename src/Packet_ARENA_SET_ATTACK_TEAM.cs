/// <summary>
/// Packet tagged ARENA_SET_ATTACK_TEAM carrying attack and defence team index arrays plus an
/// integer def_arena_force.
/// </summary>
public class Packet_ARENA_SET_ATTACK_TEAM : PacketAuth
{
	public long[] attack_teams;
	public int def_arena_force;
	public long[] defence_teams;

	public Packet_ARENA_SET_ATTACK_TEAM()
	{
		CMD = PACKET_CMD.ARENA_SET_ATTACK_TEAM;
	}
}
