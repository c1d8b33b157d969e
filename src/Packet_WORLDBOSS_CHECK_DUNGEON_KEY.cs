/// <summary>
/// Carries dg_code, dungeon_key and cycle_no under CMD WORLDBOSS_CHECK_DUNGEON_KEY.
/// </summary>
public class Packet_WORLDBOSS_CHECK_DUNGEON_KEY : PacketAuth
{
	public string dg_code;
	public int dungeon_key;
	public int cycle_no;

	public Packet_WORLDBOSS_CHECK_DUNGEON_KEY()
	{
		CMD = PACKET_CMD.WORLDBOSS_CHECK_DUNGEON_KEY;
	}
}
