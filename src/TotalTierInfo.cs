/// <summary>
/// A monthly tier and a total tier, as two integer fields.
/// </summary>
public class TotalTierInfo
{
	public int month_tier;
	public int total_tier;
}
