/// <summary>
/// Tabs of the guild mark editor; None when no tab is picked.
/// </summary>
public enum GuildMarkEditorTabType
{
	GuildMark,
	GuildMarkColor,
	GuildBorder,
	GuildBorderColor,
	None,
}
