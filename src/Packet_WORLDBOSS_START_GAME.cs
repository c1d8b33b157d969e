/// <summary>
/// Carries dg_code and cycle_no; the constructor sets CMD to WORLDBOSS_START_GAME.
/// </summary>
public class Packet_WORLDBOSS_START_GAME : PacketAuth
{
	public string dg_code;
	public int cycle_no;

	public Packet_WORLDBOSS_START_GAME()
	{
		CMD = PACKET_CMD.WORLDBOSS_START_GAME;
	}
}
