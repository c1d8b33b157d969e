/*
 * Carries sell_sutff_type and stuff_array under CMD SHOP_SELL; stuff_array stays null until it is
 * assigned.
 */
using System.Collections.Generic;

public class Packet_SHOP_SELL : PacketAuth
{
	public string sell_sutff_type;
	public List<long> stuff_array;

	public Packet_SHOP_SELL()
	{
		CMD = PACKET_CMD.SHOP_SELL;
	}
}
