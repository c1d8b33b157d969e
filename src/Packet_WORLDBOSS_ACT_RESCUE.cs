/// <summary>
/// Carries cycle_no; the constructor sets CMD to WORLDBOSS_ACT_RESCUE.
/// </summary>
public class Packet_WORLDBOSS_ACT_RESCUE : PacketAuth
{
	public int cycle_no;

	public Packet_WORLDBOSS_ACT_RESCUE()
	{
		CMD = PACKET_CMD.WORLDBOSS_ACT_RESCUE;
	}
}
