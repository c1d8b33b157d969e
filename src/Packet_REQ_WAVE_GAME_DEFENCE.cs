/// <summary>
/// Carries dg_code, dg_key, wave_count, an int is_auto, score_bonus and replay_data under CMD
/// REQ_WAVE_GAME_DEFENCE.
/// </summary>
public class Packet_REQ_WAVE_GAME_DEFENCE : PacketAuth
{
	public string dg_code;
	public int dg_key;
	public int wave_count;
	public int is_auto;
	public int score_bonus;
	public string replay_data;

	public Packet_REQ_WAVE_GAME_DEFENCE()
	{
		CMD = PACKET_CMD.REQ_WAVE_GAME_DEFENCE;
	}
}
