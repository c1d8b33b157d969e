/// <summary>
/// Carries no fields; its constructor only sets CMD to GET_REWARD_GUILD.
/// </summary>
public class Packet_GET_REWARD_GUILD : PacketAuth
{
	public Packet_GET_REWARD_GUILD()
	{
		CMD = PACKET_CMD.GET_REWARD_GUILD;
	}
}
