using System.Collections.Generic;

/// <summary>
/// A quest about map objects: heads for the tiles next to the nearest standing map object.
/// </summary>
public class AIStatePhaseQuestFindMapObjectTile : AIStatePhaseFindTile
{
	public AIStatePhaseQuestFindMapObjectTile() : base(true)
	{
	}

	protected override List<GameMapTile> GoalTiles(CharactersAI ai)
	{
		List<GameMapTile> tiles = new List<GameMapTile>();
		Camp mapObjects = GameStage.instance.mapobjCamp;
		if (mapObjects == null)
		{
			return tiles;
		}

		foreach (Character mapObject in mapObjects)
		{
			if (mapObject == null || mapObject.DropOut || mapObject.stats.IsDead())
			{
				continue;
			}
			foreach (GameMapTile tile in AIManager.instance.GetEnableSpawnMaptiles(1, mapObject.assets.tile))
			{
				if (!ai.IsSkipTile(tile))
				{
					tiles.Add(tile);
				}
			}
		}
		return tiles;
	}
}
