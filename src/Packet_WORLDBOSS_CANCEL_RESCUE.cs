/// <summary>
/// Carries cycle_no; the constructor sets CMD to WORLDBOSS_CANCEL_RESCUE.
/// </summary>
public class Packet_WORLDBOSS_CANCEL_RESCUE : PacketAuth
{
	public int cycle_no;

	public Packet_WORLDBOSS_CANCEL_RESCUE()
	{
		CMD = PACKET_CMD.WORLDBOSS_CANCEL_RESCUE;
	}
}
