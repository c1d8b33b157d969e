/// <summary>
/// How a guild raid score update came.
/// </summary>
public enum GuildRaidScoreGetType
{
	None,
	AddScore,
	InitScore,
}
