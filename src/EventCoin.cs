/// <summary>
/// Plain data for an event coin: its code and count.
/// </summary>
public class EventCoin
{
	public int ecoin_code;
	public int ecoin_count;
}
