/// <summary>
/// Guild raid events sent through EventGenerator.
/// </summary>
public enum GuildRaidEventType
{
	WhildCheckTime,
	WrongDay,
	UpdateRaidList,
}
