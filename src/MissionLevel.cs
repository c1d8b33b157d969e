/// <summary>
/// Three difficulty steps, in order: Easy is 0, Normal is 1 and Hard is 2.
/// </summary>
public enum MissionLevel
{
	Easy,
	Normal,
	Hard
}
