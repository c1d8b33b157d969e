/// <summary>
/// The accumulated-payment event state a shop purchase reports: the event, the jewels paid so far
/// and the conditions reached.
/// </summary>
public class LordShopEvent
{
	public int event_no;
	public int cash_jewel;
	public int[] event_condition_arr;
}
