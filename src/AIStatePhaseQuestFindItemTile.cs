using System.Collections.Generic;

/// <summary>
/// A quest to collect items: heads for the nearest map item, however far.
/// </summary>
public class AIStatePhaseQuestFindItemTile : AIStatePhaseFindTile
{
	public AIStatePhaseQuestFindItemTile() : base(true)
	{
	}

	protected override List<GameMapTile> GoalTiles(CharactersAI ai)
	{
		return ItemTiles(ai);
	}
}
