/// <summary>
/// Carries guild_name and the two short emblem values, panel and logo, under CMD
/// REQ_ESTABLISH_GUILD.
/// </summary>
public class Packet_REQ_ESTABLISH_GUILD : PacketAuth
{
	public string guild_name;
	public short guild_emblem_panel;
	public short guild_emblem_logo;

	public Packet_REQ_ESTABLISH_GUILD()
	{
		CMD = PACKET_CMD.REQ_ESTABLISH_GUILD;
	}
}
