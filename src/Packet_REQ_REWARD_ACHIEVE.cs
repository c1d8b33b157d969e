/// <summary>
/// Carries one acv_code; the constructor sets CMD to REQ_REWARD_ACHIEVE.
/// </summary>
public class Packet_REQ_REWARD_ACHIEVE : PacketAuth
{
	public string acv_code;

	public Packet_REQ_REWARD_ACHIEVE()
	{
		CMD = PACKET_CMD.REQ_REWARD_ACHIEVE;
	}
}
