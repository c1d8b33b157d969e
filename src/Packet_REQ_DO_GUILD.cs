/// <summary>
/// Carries do_flag, sub_do_flag and guild_idx under CMD REQ_DO_GUILD.
/// </summary>
public class Packet_REQ_DO_GUILD : PacketAuth
{
	public int do_flag;
	public int sub_do_flag;
	public long guild_idx;

	public Packet_REQ_DO_GUILD()
	{
		CMD = PACKET_CMD.REQ_DO_GUILD;
	}
}
