/// <summary>
/// Has no payload; the constructor sets CMD to REQ_MY_REWARD_PVP.
/// </summary>
public class Packet_REQ_MY_REWARD_PVP : PacketAuth
{
	public Packet_REQ_MY_REWARD_PVP()
	{
		CMD = PACKET_CMD.REQ_MY_REWARD_PVP;
	}
}
