/// <summary>
/// Carries dungeon_key, now_lord_gauge and clear_stage under CMD REQ_PRACTICE_RESULT_GUILD;
/// clear_stage starts as a new, non-null instance.
/// </summary>
public class Packet_REQ_PRACTICE_RESULT_GUILD : PacketAuth
{
	public int dungeon_key;
	public int now_lord_gauge;
	public ClearStageInfo clear_stage = new ClearStageInfo();

	public Packet_REQ_PRACTICE_RESULT_GUILD()
	{
		CMD = PACKET_CMD.REQ_PRACTICE_RESULT_GUILD;
	}
}
