/// <summary>
/// Carries the worldboss_attack_team array under CMD WORLDBOSS_SET_ATTACK_TEAM.
/// </summary>
public class Packet_WORLDBOSS_SET_ATTACK_TEAM : PacketAuth
{
	public long[] worldboss_attack_team;

	public Packet_WORLDBOSS_SET_ATTACK_TEAM()
	{
		CMD = PACKET_CMD.WORLDBOSS_SET_ATTACK_TEAM;
	}
}
