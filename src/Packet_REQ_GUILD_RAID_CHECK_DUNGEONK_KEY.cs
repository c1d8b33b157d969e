/// <summary>
/// Carries dg_code, dg_key and week_count; the constructor sets CMD to
/// REQ_GUILDRAID_CHECK_DUNGEONKEY.
/// </summary>
public class Packet_REQ_GUILD_RAID_CHECK_DUNGEONK_KEY : PacketAuth
{
	public string dg_code;
	public int dg_key;
	public int week_count;

	public Packet_REQ_GUILD_RAID_CHECK_DUNGEONK_KEY()
	{
		CMD = PACKET_CMD.REQ_GUILDRAID_CHECK_DUNGEONKEY;
	}
}
