/// <summary>
/// Guild mark edit targets: Mark 0, MarkColor 1, Trim 2, TrimColor 3.
/// </summary>
public enum EditGuildMarkType
{
	Mark,
	MarkColor,
	Trim,
	TrimColor
}
