using System.Collections.Generic;

/// <summary>
/// Attack of a unit whose AI keeps it on its own row: it moves only sideways (along x) when
/// set to SideXaxisAttack, otherwise it searches as usual.
/// </summary>
public class AIStatePhaseFindSideAttackNormal : AIStatePhaseFindSkillTarget
{
	private readonly ChangeAIType changeAiType;

	public AIStatePhaseFindSideAttackNormal(int skillIdx, int aggroRate, ChangeAIType changeAiType, Camp camp, bool useportal)
		: this(skillIdx, skillIdx, aggroRate, changeAiType, camp, useportal)
	{
	}

	protected AIStatePhaseFindSideAttackNormal(int firstSkillIdx, int lastSkillIdx, int aggroRate, ChangeAIType changeAiType, Camp camp, bool useportal)
		: base(firstSkillIdx, lastSkillIdx, aggroRate, false, true, useportal, camp)
	{
		this.changeAiType = changeAiType;
	}

	protected override List<GameMapTile> CastTiles(CharactersAI ai)
	{
		List<GameMapTile> tiles = base.CastTiles(ai);
		if (changeAiType == ChangeAIType.SideXaxisAttack)
		{
			int row = ai.owner.assets.tile.indexZ;
			tiles.RemoveAll(delegate(GameMapTile t) { return t.indexZ != row; });
		}
		return tiles;
	}
}
