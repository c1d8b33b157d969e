using System.Collections.Generic;

public class Packet_SHOP_BUY_EVENT_ALL : PacketAuth
{
	public List<string> shop_code_list;
	public List<int> buy_count_list;

	public Packet_SHOP_BUY_EVENT_ALL()
	{
		CMD = PACKET_CMD.SHOP_BUY_EVENT_ALL;
	}

	/// <summary>
	/// The two lists are paired by index: buy_count_list[i] of shop_code_list[i].
	/// </summary>
	public void SetShopBuyEventAllPacket(List<string> shopCodes, List<int> buyCounts)
	{
		shop_code_list = shopCodes;
		buy_count_list = buyCounts;
	}
}
