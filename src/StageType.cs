/// <summary>
/// Kind of the running stage; Main through GuildRaid are the stages with a mission result title.
/// </summary>
public enum StageType
{
	Main,
	GuildRaid,
}
