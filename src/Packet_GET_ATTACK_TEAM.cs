/// <summary>
/// Carries no fields; its constructor only sets CMD to GET_ATTACK_TEAM.
/// </summary>
public class Packet_GET_ATTACK_TEAM : PacketAuth
{
	public Packet_GET_ATTACK_TEAM()
	{
		CMD = PACKET_CMD.GET_ATTACK_TEAM;
	}
}
