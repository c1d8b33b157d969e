/// <summary>
/// Lord skill events sent through EventGenerator.
/// </summary>
public enum LordEventType
{
	FinishSkill,
	OpenSkill,
	StartSkill,
}
