/// <summary>
/// Carries no fields; its constructor only sets CMD to GET_DEFENSE_TEAM_PVP.
/// </summary>
public class Packet_GET_DEFENSE_TEAM_PVP : PacketAuth
{
	public Packet_GET_DEFENSE_TEAM_PVP()
	{
		CMD = PACKET_CMD.GET_DEFENSE_TEAM_PVP;
	}
}
