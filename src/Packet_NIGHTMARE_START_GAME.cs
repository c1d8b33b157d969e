/// <summary>
/// Packet tagged NIGHTMARE_START_GAME carrying a req_recommend_friend flag and a dungeon code.
/// </summary>
public class Packet_NIGHTMARE_START_GAME : PacketAuth
{
	public bool req_recommend_friend;
	public string dg_code;

	public Packet_NIGHTMARE_START_GAME()
	{
		CMD = PACKET_CMD.NIGHTMARE_START_GAME;
	}
}
