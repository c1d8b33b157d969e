/// <summary>
/// Carries cycle_no; the constructor sets CMD to WORLDBOSS_RESULT_REPAIR.
/// </summary>
public class Packet_WORLDBOSS_RESULT_REPAIR : PacketAuth
{
	public int cycle_no;

	public Packet_WORLDBOSS_RESULT_REPAIR()
	{
		CMD = PACKET_CMD.WORLDBOSS_RESULT_REPAIR;
	}
}
