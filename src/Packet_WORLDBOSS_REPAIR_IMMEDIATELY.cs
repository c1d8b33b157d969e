/// <summary>
/// Carries cycle_no; the constructor sets CMD to WORLDBOSS_REPAIR_IMMEDIATELY.
/// </summary>
public class Packet_WORLDBOSS_REPAIR_IMMEDIATELY : PacketAuth
{
	public int cycle_no;

	public Packet_WORLDBOSS_REPAIR_IMMEDIATELY()
	{
		CMD = PACKET_CMD.WORLDBOSS_REPAIR_IMMEDIATELY;
	}
}
