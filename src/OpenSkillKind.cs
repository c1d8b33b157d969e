/// <summary>
/// None is 2 rather than 0, so an unset field reads as Creature.
/// </summary>
public enum OpenSkillKind
{
	Creature = 0,
	Lord = 1,
	None = 2
}
