/// <summary>
/// Carries cycle_no and part_pos; the constructor sets CMD to WORLDBOSS_SHIP_PART_LEVELUP.
/// </summary>
public class Packet_WORLDBOSS_SHIP_PART_LEVELUP : PacketAuth
{
	public int cycle_no;
	public int part_pos;

	public Packet_WORLDBOSS_SHIP_PART_LEVELUP()
	{
		CMD = PACKET_CMD.WORLDBOSS_SHIP_PART_LEVELUP;
	}
}
