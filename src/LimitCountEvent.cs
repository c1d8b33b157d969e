/// <summary>
/// Limit count changes sent through EventGenerator.
/// </summary>
public enum LimitCountEvent
{
	UpdateHonorOnWeek,
}
