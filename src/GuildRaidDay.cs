/// <summary>
/// Raid days numbered None 0, then Monday 1 through Sunday 7.
/// </summary>
public enum GuildRaidDay
{
	None,
	Monday,
	TuseDay,
	Wednesday,
	Thursday,
	Friday,
	Saturday,
	Sunday
}
