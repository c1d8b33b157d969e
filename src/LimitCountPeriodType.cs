/// <summary>
/// Read by number from the shop tables' purchase limit type.
/// </summary>
public enum LimitCountPeriodType
{
	None,
	Daily,
	Day,
	GuildRaid
}
