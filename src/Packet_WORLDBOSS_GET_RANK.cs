/// <summary>
/// Carries cycle_no; the constructor sets CMD to WORLDBOSS_GET_RANK.
/// </summary>
public class Packet_WORLDBOSS_GET_RANK : PacketAuth
{
	public int cycle_no;

	public Packet_WORLDBOSS_GET_RANK()
	{
		CMD = PACKET_CMD.WORLDBOSS_GET_RANK;
	}
}
