/// <summary>
/// Packet tagged ARENA_START_GAME carrying both force values, the defence team index array, a
/// dungeon code and a rematch flag.
/// </summary>
public class Packet_ARENA_START_GAME : PacketAuth
{
	public int att_arena_force;
	public int def_arena_force;
	public long[] defence_teams;
	public string dg_code;
	public bool isRematch;

	public Packet_ARENA_START_GAME()
	{
		CMD = PACKET_CMD.ARENA_START_GAME;
	}
}
