/// <summary>
/// Carries no fields; its constructor only sets CMD to GET_MY_RANKING_INFO_PVP.
/// </summary>
public class Packet_GET_MY_RANKING_INFO_PVP : PacketAuth
{
	public Packet_GET_MY_RANKING_INFO_PVP()
	{
		CMD = PACKET_CMD.GET_MY_RANKING_INFO_PVP;
	}
}
