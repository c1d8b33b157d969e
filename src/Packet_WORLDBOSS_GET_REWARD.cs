/// <summary>
/// Carries cycle_no; the constructor sets CMD to WORLDBOSS_GET_REWARD.
/// </summary>
public class Packet_WORLDBOSS_GET_REWARD : PacketAuth
{
	public int cycle_no;

	public Packet_WORLDBOSS_GET_REWARD()
	{
		CMD = PACKET_CMD.WORLDBOSS_GET_REWARD;
	}
}
