using System.Collections.Generic;

/// <summary>
/// A boss's support from where it stands: with a skill pattern only the pattern's skill.
/// </summary>
public class AIStatePhaseFindSupportInPlaceBoss : AIStatePhaseFindSupportInPlace
{
	private readonly bool hasSkillPattern;

	public AIStatePhaseFindSupportInPlaceBoss(int firstSkillIdx, int lastSkillIdx, bool hasSkillPattern, Camp camp)
		: base(firstSkillIdx, lastSkillIdx, camp)
	{
		this.hasSkillPattern = hasSkillPattern;
	}

	protected override IEnumerable<int> SkillIndexes(CharactersAI ai)
	{
		return AIStatePhaseFindAttackInPlaceBoss.PatternOrRange(ai, hasSkillPattern, base.SkillIndexes(ai));
	}
}
