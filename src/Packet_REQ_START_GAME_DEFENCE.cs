/// <summary>
/// Carries req_recommend_friend and dg_code; the constructor sets CMD to REQ_START_GAME_DEFENCE.
/// </summary>
public class Packet_REQ_START_GAME_DEFENCE : PacketAuth
{
	public bool req_recommend_friend;
	public string dg_code;

	public Packet_REQ_START_GAME_DEFENCE()
	{
		CMD = PACKET_CMD.REQ_START_GAME_DEFENCE;
	}
}
