/// <summary>
/// Carries the pvp_defense_teams array under CMD SET_DEFENSE_TEAM_PVP.
/// </summary>
public class Packet_SET_DEFENSE_TEAM_PVP : PacketAuth
{
	public long[] pvp_defense_teams;

	public Packet_SET_DEFENSE_TEAM_PVP()
	{
		CMD = PACKET_CMD.SET_DEFENSE_TEAM_PVP;
	}
}
