/// <summary>
/// Result of AIManager.FindPathPortalWithDistance: the tile to walk to this turn and the whole
/// distance of the route to the goal.
/// </summary>
public class GameMapTileWithDistance
{
	public GameMapTile setTileToMove;
	public int totalDistance;

	public GameMapTileWithDistance(GameMapTile setTileToMove, int totalDistance)
	{
		this.setTileToMove = setTileToMove;
		this.totalDistance = totalDistance;
	}
}
