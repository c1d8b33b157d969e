/// <summary>
/// Carries cycle_no and event_no; the constructor sets CMD to WORLDBOSS_RESULT_EVENT.
/// </summary>
public class Packet_WORLDBOSS_RESULT_EVENT : PacketAuth
{
	public int cycle_no;
	public int event_no;

	public Packet_WORLDBOSS_RESULT_EVENT()
	{
		CMD = PACKET_CMD.WORLDBOSS_RESULT_EVENT;
	}
}
