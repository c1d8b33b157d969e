/// <summary>
/// Reserved guild actions.
/// </summary>
public enum GuildReserveType
{
	outguildname,
}
