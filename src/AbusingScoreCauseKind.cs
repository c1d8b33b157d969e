/// <summary>
/// The causes of an abusing score: an active skill, HP occurring higher, or HP occurring lower.
/// </summary>
public enum AbusingScoreCauseKind
{
	ActiveSkill,
	OccurHpAsHigher,
	OccurHpAsLower
}
