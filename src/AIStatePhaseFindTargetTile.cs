using System.Collections.Generic;

/// <summary>
/// Heads for the tile named by the spawner (a defense monster's goal).
/// </summary>
public class AIStatePhaseFindTargetTile : AIStatePhaseFindTile
{
	private readonly string targetTileName;

	public AIStatePhaseFindTargetTile(string targetTileName) : base(true)
	{
		this.targetTileName = targetTileName;
	}

	protected override List<GameMapTile> GoalTiles(CharactersAI ai)
	{
		List<GameMapTile> tiles = new List<GameMapTile>();
		GameMapTile tile = GameStage.currentMap != null ? GameStage.currentMap.GetMapTileOnTheMap(targetTileName) : null;
		if (tile != null)
		{
			tiles.Add(tile);
		}
		return tiles;
	}
}
