/// <summary>
/// Kinds of event activities.
/// </summary>
public enum ActivityType
{
	BINGO,
}
