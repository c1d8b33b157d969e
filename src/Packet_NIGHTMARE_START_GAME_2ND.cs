/// <summary>
/// Derives directly from PacketAuth, not Packet_START_GAME_2ND, carrying only dg_code and dg_key.
/// </summary>
public class Packet_NIGHTMARE_START_GAME_2ND : PacketAuth
{
	public string dg_code;
	public int dg_key;

	public Packet_NIGHTMARE_START_GAME_2ND()
	{
		CMD = PACKET_CMD.NIGHTMARE_START_GAME_2ND;
	}
}
