/// <summary>
/// Carries req_recommend_friend and dg_code; the constructor sets CMD to START_GAME.
/// </summary>
public class Packet_START_GAME : PacketAuth
{
	public bool req_recommend_friend;
	public string dg_code;

	public Packet_START_GAME()
	{
		CMD = PACKET_CMD.START_GAME;
	}
}
