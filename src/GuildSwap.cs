/// <summary>
/// Order in which guild members are swapped by the manager.
/// </summary>
public enum GuildSwap
{
	GuilMasterPriority,
}
