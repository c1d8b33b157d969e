/// <summary>
/// Guild menu open modes, with GuildOpen as the only value and the zero value.
/// </summary>
public enum GuildMenuOpenType
{
	GuildOpen
}
