/// <summary>
/// Carries cycle_no; the constructor sets CMD to WORLDBOSS_REQUEST_RESCUE.
/// </summary>
public class Packet_WORLDBOSS_REQUEST_RESCUE : PacketAuth
{
	public int cycle_no;

	public Packet_WORLDBOSS_REQUEST_RESCUE()
	{
		CMD = PACKET_CMD.WORLDBOSS_REQUEST_RESCUE;
	}
}
