/// <summary>
/// Carries guild_idx, panel and logo; its constructor sets CMD to GET_GUILD_MARK.
/// </summary>
public class Packet_GUILD_MARK : PacketAuth
{
	public long guild_idx;
	public short panel;
	public short logo;

	public Packet_GUILD_MARK()
	{
		CMD = PACKET_CMD.GET_GUILD_MARK;
	}
}
