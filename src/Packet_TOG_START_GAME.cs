/// <summary>
/// Carries req_recommend_friend and dg_code; the constructor sets CMD to TOG_START_GAME.
/// </summary>
public class Packet_TOG_START_GAME : PacketAuth
{
	public bool req_recommend_friend;
	public string dg_code;

	public Packet_TOG_START_GAME()
	{
		CMD = PACKET_CMD.TOG_START_GAME;
	}
}
