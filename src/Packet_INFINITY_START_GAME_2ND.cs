/// <summary>
/// Extends Packet_START_GAME_2ND, adding an integer yymm and setting CMD to
/// INFINITY_START_GAME_2ND.
/// </summary>
public class Packet_INFINITY_START_GAME_2ND : Packet_START_GAME_2ND
{
	public int yymm;

	public Packet_INFINITY_START_GAME_2ND()
	{
		CMD = PACKET_CMD.INFINITY_START_GAME_2ND;
	}
}
