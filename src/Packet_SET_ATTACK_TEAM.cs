/// <summary>
/// Carries active_slot and the attack_teams array under CMD SET_ATTACK_TEAM.
/// </summary>
public class Packet_SET_ATTACK_TEAM : PacketAuth
{
	public short active_slot;
	public long[] attack_teams;

	public Packet_SET_ATTACK_TEAM()
	{
		CMD = PACKET_CMD.SET_ATTACK_TEAM;
	}
}
