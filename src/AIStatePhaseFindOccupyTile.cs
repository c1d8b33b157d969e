using System.Collections.Generic;

/// <summary>
/// A unit in capture mode heads for the capture tiles of its floor its camp does not hold.
/// </summary>
public class AIStatePhaseFindOccupyTile : AIStatePhaseFindTile
{
	public AIStatePhaseFindOccupyTile() : base(true)
	{
	}

	protected override List<GameMapTile> GoalTiles(CharactersAI ai)
	{
		List<GameMapTile> tiles = new List<GameMapTile>();
		GameMap map = GameStage.currentMap;
		if (ai.aistatemode != AIStateMode.MoveToOccupyTile || map == null)
		{
			return tiles;
		}

		foreach (GameMapTile tile in map.occupyTiles[ai.owner.assets.tile.indexY])
		{
			if (tile.occupyType != ai.owner.camp.campType && !ai.IsSkipTile(tile))
			{
				tiles.Add(tile);
			}
		}
		return tiles;
	}
}
