/// <summary>
/// Carries dungeon_key, now_lord_gauge, replay_data and a clear_stage that starts non-null, under
/// CMD REQ_RESULT_GAME_GUILD.
/// </summary>
public class Packet_REQ_RESULT_GAME_GUILD : PacketAuth
{
	public int dungeon_key;
	public int now_lord_gauge;
	public ClearStageInfo clear_stage = new ClearStageInfo();
	public string replay_data;

	public Packet_REQ_RESULT_GAME_GUILD()
	{
		CMD = PACKET_CMD.REQ_RESULT_GAME_GUILD;
	}
}
