/// <summary>
/// Carries req_recommend_friend, dg_code and mail_idx under CMD RIDDLE_START_GAME.
/// </summary>
public class Packet_REQ_RIDDLE_START_GAME : PacketAuth
{
	public bool req_recommend_friend;
	public string dg_code;
	public long mail_idx;

	public Packet_REQ_RIDDLE_START_GAME()
	{
		CMD = PACKET_CMD.RIDDLE_START_GAME;
	}
}
