/// <summary>
/// Carries the pvp_attack_teams array and combat_force under CMD REQ_REGISTER_PVP.
/// </summary>
public class Packet_REQ_REGISTER_PVP : PacketAuth
{
	public long[] pvp_attack_teams;
	public int combat_force;

	public Packet_REQ_REGISTER_PVP()
	{
		CMD = PACKET_CMD.REQ_REGISTER_PVP;
	}
}
