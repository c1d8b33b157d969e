/// <summary>
/// Two byte enums whose first members, Normal and None, are their defaults.
/// </summary>
public enum ChangeAIType : byte
{
	Normal,
	SideXaxisAttack,
	StandingAttack,
	MapObjectAttack,
	MapObjectAttackPriority
}

public enum ChangeAiCondition : byte
{
	None,
	Recognition
}
