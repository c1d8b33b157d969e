using System;

/// <summary>
/// A time-limited sale of a shop product as the shop info reply lists it.
/// </summary>
public class ShopSellTime
{
	public int idx;
	public int event_no;
	public string shop_code;
	public int shop_type;
	public DateTime start_date;
	public DateTime end_date;
}
