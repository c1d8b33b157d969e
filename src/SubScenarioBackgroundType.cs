/// <summary>
/// None at 0, then OutsideBackground at 1 and InteriorBackground at 2.
/// </summary>
public enum SubScenarioBackgroundType
{
	None,
	OutsideBackground,
	InteriorBackground
}
