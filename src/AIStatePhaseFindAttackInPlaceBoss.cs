using System.Collections.Generic;

/// <summary>
/// A boss's attack from where it stands: with a skill pattern only the pattern's skill.
/// </summary>
public class AIStatePhaseFindAttackInPlaceBoss : AIStatePhaseFindAttackInPlace
{
	private readonly bool hasSkillPattern;

	public AIStatePhaseFindAttackInPlaceBoss(int firstSkillIdx, int lastSkillIdx, int aggroRate, bool hasSkillPattern, Camp camp)
		: base(firstSkillIdx, lastSkillIdx, aggroRate, camp)
	{
		this.hasSkillPattern = hasSkillPattern;
	}

	protected override IEnumerable<int> SkillIndexes(CharactersAI ai)
	{
		return PatternOrRange(ai, hasSkillPattern, base.SkillIndexes(ai));
	}

	/// <summary>
	/// The pattern skill of a boss that follows a skill pattern, else the given range.
	/// </summary>
	public static IEnumerable<int> PatternOrRange(CharactersAI ai, bool hasSkillPattern, IEnumerable<int> range)
	{
		MonsterBossAI boss = ai as MonsterBossAI;
		if (hasSkillPattern && boss != null)
		{
			return new int[] { boss.patternExcuteSkillIdx };
		}
		return range;
	}
}
