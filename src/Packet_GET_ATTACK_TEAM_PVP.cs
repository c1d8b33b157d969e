/// <summary>
/// Carries no fields; its constructor only sets CMD to GET_ATTACK_TEAM_PVP.
/// </summary>
public class Packet_GET_ATTACK_TEAM_PVP : PacketAuth
{
	public Packet_GET_ATTACK_TEAM_PVP()
	{
		CMD = PACKET_CMD.GET_ATTACK_TEAM_PVP;
	}
}
