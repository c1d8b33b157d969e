/// <summary>
/// Carries cycle_no, is_success and rowing_distance under CMD WORLDBOSS_RESULT_ROWING.
/// </summary>
public class Packet_WORLDBOSS_RESULT_ROWING : PacketAuth
{
	public int cycle_no;
	public bool is_success;
	public int rowing_distance;

	public Packet_WORLDBOSS_RESULT_ROWING()
	{
		CMD = PACKET_CMD.WORLDBOSS_RESULT_ROWING;
	}
}
