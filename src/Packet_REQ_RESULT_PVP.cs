/// <summary>
/// Carries dg_code, dungeon_key, is_win, score_bonus and replay_data under CMD REQ_RESULT_PVP.
/// </summary>
public class Packet_REQ_RESULT_PVP : PacketAuth
{
	public string dg_code;
	public int dungeon_key;
	public bool is_win;
	public int score_bonus;
	public string replay_data;

	public Packet_REQ_RESULT_PVP()
	{
		CMD = PACKET_CMD.REQ_RESULT_PVP;
	}
}
