/// <summary>
/// Carries cycle_no and skill_pos; the constructor sets CMD to WORLDBOSS_SHIP_SKILL_LEVELUP.
/// </summary>
public class Packet_WORLDBOSS_SHIP_SKILL_LEVELUP : PacketAuth
{
	public int cycle_no;
	public int skill_pos;

	public Packet_WORLDBOSS_SHIP_SKILL_LEVELUP()
	{
		CMD = PACKET_CMD.WORLDBOSS_SHIP_SKILL_LEVELUP;
	}
}
