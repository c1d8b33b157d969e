/// <summary>
/// Carries cycle_no; the constructor sets CMD to WORLDBOSS_REVIVE_REPAIR.
/// </summary>
public class Packet_WORLDBOSS_REVIVE_REPAIR : PacketAuth
{
	public int cycle_no;

	public Packet_WORLDBOSS_REVIVE_REPAIR()
	{
		CMD = PACKET_CMD.WORLDBOSS_REVIVE_REPAIR;
	}
}
