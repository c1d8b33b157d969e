/// <summary>
/// Two values: Read at 0 and Reawrd at 1.
/// </summary>
public enum SubScenarioEvent
{
	Read,
	Reawrd
}
