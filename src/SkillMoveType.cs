/// <summary>
/// Four int-backed skill movement kinds, Rush at 0 through BackStep at 3, in declaration order.
/// </summary>
public enum SkillMoveType
{
	Rush,
	Pull,
	Push,
	BackStep
}
