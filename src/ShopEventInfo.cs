/*
 * Copies one ShopSellTime record into a serializable event entry and tests whether the shop
 * manager's open local time falls between that entry's start and end times.
 */
using System;

[Serializable]
public class ShopEventInfo
{
	public int ID;

	public int eventNumber;

	public int shopID;

	public ShopSellEventType shopSellEventType;

	public DateTime startTime;

	public long startTimeTicks;

	public DateTime endTime;

	public long endTimeTicks;

	public void UpdateShopEventInfo(ShopSellTime shopSellTime)
	{
		ID = shopSellTime.idx;
		eventNumber = shopSellTime.event_no;
		shopID = DataFunc.ConvertHexU32(shopSellTime.shop_code);
		shopSellEventType = (ShopSellEventType)shopSellTime.shop_type;
		startTime = shopSellTime.start_date;
		endTime = shopSellTime.end_date;
		// IsEventPeriod reads these tick copies rather than the DateTime fields, so both pairs
		// must be set together.
		startTimeTicks = startTime.Ticks;
		endTimeTicks = endTime.Ticks;
	}

	public bool IsEventPeriod()
	{
		long ticks = ShopManager.instance.openShopLocalTime.Ticks;
		// Both bounds are inclusive: a time exactly equal to the start or end ticks counts as
		// inside the period.
		if (startTimeTicks > ticks)
		{
			return false;
		}
		if (endTimeTicks < ticks)
		{
			return false;
		}
		return true;
	}
}
