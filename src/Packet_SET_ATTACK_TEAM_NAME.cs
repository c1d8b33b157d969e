/// <summary>
/// Carries team_pos and team_name; the constructor sets CMD to SET_ATTACK_TEAM_NAME.
/// </summary>
public class Packet_SET_ATTACK_TEAM_NAME : PacketAuth
{
	public short team_pos;
	public string team_name;

	public Packet_SET_ATTACK_TEAM_NAME()
	{
		CMD = PACKET_CMD.SET_ATTACK_TEAM_NAME;
	}
}
