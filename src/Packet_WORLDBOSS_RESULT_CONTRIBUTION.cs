/// <summary>
/// Carries cycle_no and contribution_code under CMD WORLDBOSS_RESULT_CONTRIBUTION.
/// </summary>
public class Packet_WORLDBOSS_RESULT_CONTRIBUTION : PacketAuth
{
	public int cycle_no;
	public int contribution_code;

	public Packet_WORLDBOSS_RESULT_CONTRIBUTION()
	{
		CMD = PACKET_CMD.WORLDBOSS_RESULT_CONTRIBUTION;
	}
}
