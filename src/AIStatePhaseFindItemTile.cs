using System.Collections.Generic;

/// <summary>
/// Picks up a map item within this turn's reach.
/// </summary>
public class AIStatePhaseFindItemTile : AIStatePhaseFindTile
{
	public AIStatePhaseFindItemTile() : base(false)
	{
	}

	protected override List<GameMapTile> GoalTiles(CharactersAI ai)
	{
		return ItemTiles(ai);
	}
}
