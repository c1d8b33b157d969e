using System.Collections.Generic;

/// <summary>
/// The common goal-tile search of the AI steps: the nearest goal tile the unit can reach this
/// turn becomes its move tile; a far search also walks toward a goal out of reach.
/// </summary>
public abstract class AIStatePhaseFindTile : AIStatePhase
{
	private readonly bool searchFar;

	protected AIStatePhaseFindTile(bool searchFar)
	{
		this.searchFar = searchFar;
	}

	protected abstract List<GameMapTile> GoalTiles(CharactersAI ai);

	public override bool Execute(CharactersAI ai)
	{
		List<GameMapTile> goals = GoalTiles(ai);
		if (goals.Count == 0)
		{
			return false;
		}

		foreach (GameMapTile tile in ReachableTiles(ai))
		{
			if (goals.Contains(tile) && !tile.IsEqualTile(ai.owner.assets.tile))
			{
				ai.SetMoveTileSkillAIState(tile);
				return true;
			}
		}

		if (!searchFar)
		{
			return false;
		}

		GameMapTile ownerTile = ai.owner.assets.tile;
		goals.Sort(delegate(GameMapTile a, GameMapTile b) {
			return ownerTile.GetDistance(a).CompareTo(ownerTile.GetDistance(b));
		});
		foreach (GameMapTile goal in goals)
		{
			if (MoveToward(ai, goal, true))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The tiles of the stage's map items the AI does not skip.
	/// </summary>
	protected static List<GameMapTile> ItemTiles(CharactersAI ai)
	{
		List<GameMapTile> tiles = new List<GameMapTile>();
		foreach (MapItem item in GameStage.instance.items)
		{
			if (item != null && !item.DropOut && item.assets.tile != null && !ai.IsSkipTile(item.assets.tile))
			{
				tiles.Add(item.assets.tile);
			}
		}
		return tiles;
	}
}
