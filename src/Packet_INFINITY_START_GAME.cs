public class Packet_INFINITY_START_GAME : PacketAuth
{
	public bool req_recommend_friend;
	public string dg_code;

	public Packet_INFINITY_START_GAME()
	{
		CMD = PACKET_CMD.INFINITY_START_GAME;
	}
}
