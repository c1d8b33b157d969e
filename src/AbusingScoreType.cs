/// <summary>
/// The kinds of abusing score; StatChanged is the only member.
/// </summary>
public enum AbusingScoreType
{
	StatChanged
}
