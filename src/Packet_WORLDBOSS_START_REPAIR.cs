/// <summary>
/// Carries cycle_no; the constructor sets CMD to WORLDBOSS_START_REPAIR.
/// </summary>
public class Packet_WORLDBOSS_START_REPAIR : PacketAuth
{
	public int cycle_no;

	public Packet_WORLDBOSS_START_REPAIR()
	{
		CMD = PACKET_CMD.WORLDBOSS_START_REPAIR;
	}
}
