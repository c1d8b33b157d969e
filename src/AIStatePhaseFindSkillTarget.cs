using System.Collections.Generic;

/// <summary>
/// The common target search of the AI steps: tries the skills from firstSkillIdx down to
/// lastSkillIdx on the candidates (nearest first; with a high aggro roll the weakest first) and
/// picks the first skill, target and standing tile from which the skill reaches the target.
/// Support searches use ally skills on allies that need them, attack searches the other skills.
/// A search that may move and finds nothing in reach notes the nearest route for the fallback.
/// </summary>
public class AIStatePhaseFindSkillTarget : AIStatePhase
{
	protected int firstSkillIdx;
	protected int lastSkillIdx;
	protected int aggroRate;
	protected bool isSupport;
	protected bool canMove;
	protected bool useportal;
	protected List<Camp> camps = new List<Camp>();
	protected Character appointedTarget;
	protected GameMapTile castTile;

	protected AIStatePhaseFindSkillTarget(int firstSkillIdx, int lastSkillIdx, int aggroRate, bool isSupport, bool canMove, bool useportal, params Camp[] targetCamps)
	{
		this.firstSkillIdx = firstSkillIdx;
		this.lastSkillIdx = lastSkillIdx;
		this.aggroRate = aggroRate;
		this.isSupport = isSupport;
		this.canMove = canMove;
		this.useportal = useportal;
		foreach (Camp camp in targetCamps)
		{
			if (camp != null)
			{
				camps.Add(camp);
			}
		}
	}

	/// <summary>
	/// Extra filter of a search kind (tag, map object, combat type…).
	/// </summary>
	protected virtual bool IsTargetCandidate(CharactersAI ai, Character target)
	{
		return true;
	}

	/// <summary>
	/// The skill indexes this search tries, first to last.
	/// </summary>
	protected virtual IEnumerable<int> SkillIndexes(CharactersAI ai)
	{
		for (int idx = firstSkillIdx; idx >= lastSkillIdx; idx--)
		{
			yield return idx;
		}
	}

	/// <summary>
	/// The tiles the unit may cast from.
	/// </summary>
	protected virtual List<GameMapTile> CastTiles(CharactersAI ai)
	{
		if (castTile != null)
		{
			return new List<GameMapTile> { castTile };
		}

		return canMove ? ReachableTiles(ai) : new List<GameMapTile> { ai.owner.assets.tile };
	}

	public override bool Execute(CharactersAI ai)
	{
		List<GameMapTile> tiles = null;
		foreach (int idx in SkillIndexes(ai))
		{
			if (idx < 0 || !ai.IsEnableUsingSkill(idx))
			{
				continue;
			}

			Skill skill = ai.owner.skills.currentSkill;
			if (skill.IsPassive() || skill.IsTargetTypeAlly() != isSupport)
			{
				continue;
			}

			if (tiles == null)
			{
				tiles = CastTiles(ai);
			}

			foreach (Character target in Candidates(ai, skill))
			{
				if (TryCast(ai, skill, idx, target, tiles))
				{
					return true;
				}
			}
		}

		return false;
	}

	private List<Character> Candidates(CharactersAI ai, Skill skill)
	{
		List<Character> result = new List<Character>();
		if (appointedTarget != null)
		{
			if (!appointedTarget.DropOut && !appointedTarget.stats.IsDead())
			{
				result.Add(appointedTarget);
			}
			return result;
		}

		foreach (Camp camp in camps)
		{
			foreach (Character target in camp)
			{
				if (target == null || target.Destroyed || ai.IsSkipOpponent(target) || !IsTargetCandidate(ai, target))
				{
					continue;
				}

				if (isSupport && !NeedsSupport(skill, target))
				{
					continue;
				}

				result.Add(target);
			}
		}

		GameMapTile ownerTile = ai.owner.assets.tile;
		bool weakestFirst = aggroRate >= 50;
		result.Sort(delegate(Character a, Character b) {
			if (weakestFirst && a.stats.hp != b.stats.hp)
			{
				return a.stats.hp.CompareTo(b.stats.hp);
			}
			return ownerTile.GetDistance(a.assets.tile).CompareTo(ownerTile.GetDistance(b.assets.tile));
		});
		return result;
	}

	/// <summary>
	/// A healing skill is spent on the wounded only, a buff only where it is not on yet.
	/// </summary>
	private static bool NeedsSupport(Skill skill, Character target)
	{
		if (skill.HasEffect(SkillAffectedType.Heal) && target.stats.hp >= target.stats.maxHp)
		{
			return false;
		}

		if (skill.IsBuff() && target.effects.HasEffect(skill, StatusEffectContainerType.All))
		{
			return false;
		}

		return true;
	}

	private bool TryCast(CharactersAI ai, Skill skill, int idx, Character target, List<GameMapTile> tiles)
	{
		Character owner = ai.owner;
		GameMapTile targetTile = target.assets.tile;
		// The roll-back returns to where the unit stands now (after a walk, not where its turn began).
		ai.BackUpAssetTile();
		foreach (GameMapTile tile in tiles)
		{
			ai.ChangeAssetTile(tile);
			bool castable = skill.IsCastableTo(owner, tile, targetTile);
			ai.RollBackAssetTile();
			if (!castable)
			{
				continue;
			}

			ai.SetMoveTileSkillAIState(tile, target, idx);
			return true;
		}

		if (canMove && castTile == null)
		{
			ai.FindNearestTileNoMoreMoveTile(targetTile, targetTile, useportal);
		}

		return false;
	}
}
