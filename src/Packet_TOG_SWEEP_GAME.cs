/// <summary>
/// Inherits Packet_SWEEP's fields and gives them CMD TOG_SWEEP_GAME.
/// </summary>
public class Packet_TOG_SWEEP_GAME : Packet_SWEEP
{
	public Packet_TOG_SWEEP_GAME()
	{
		CMD = PACKET_CMD.TOG_SWEEP_GAME;
	}
}
