/// <summary>
/// Names the two arcade rule parameters, Param1 and Param2.
/// </summary>
public enum ArcadeRuleParam
{
	Param1,
	Param2
}
