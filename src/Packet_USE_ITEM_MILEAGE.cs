/// <summary>
/// Carries reward_code; the constructor sets CMD to USE_ITEM_MILEAGE.
/// </summary>
public class Packet_USE_ITEM_MILEAGE : PacketAuth
{
	public int reward_code;

	public Packet_USE_ITEM_MILEAGE()
	{
		CMD = PACKET_CMD.USE_ITEM_MILEAGE;
	}
}
