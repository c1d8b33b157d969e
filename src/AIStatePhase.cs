using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One step of a unit's automatic turn (find a target or tile, move, cast). Execute tells whether
/// the step found or did something; AIStatePhaseController runs the steps CharactersAI chains.
/// </summary>
public abstract class AIStatePhase
{
	public abstract bool Execute(CharactersAI ai);

	/// <summary>
	/// The tiles of the unit's floor it can walk to this turn, its own tile first and the rest by
	/// distance, leaving out tiles held by a unit or skipped by the AI.
	/// </summary>
	protected static List<GameMapTile> ReachableTiles(CharactersAI ai)
	{
		Character owner = ai.owner;
		GameMapTile start = owner.assets.tile;
		List<GameMapTile> result = new List<GameMapTile>();
		result.Add(start);

		GameMap map = GameStage.currentMap;
		if (map == null || !owner.IsMovableState())
		{
			return result;
		}

		PathPoint center = new PathPoint(start.indexX, start.indexY, start.indexZ);
		BetterList<PathPoint> points = AIManager.instance.GetTypeTiles(RangeType.Normal, owner.stats.movingRange, center, owner);
		if (points == null)
		{
			return result;
		}

		for (int i = 0; i < points.size; i++)
		{
			GameMapTile tile = map[points[i].Y, points[i].Z, points[i].X];
			if (tile == null || tile == start || !tile.IsPropsMoving || tile.HasCharacterIgnoreItem || ai.IsSkipTile(tile))
			{
				continue;
			}

			GameMapTileWithDistance route = AIManager.instance.FindPathPortalWithDistance(tile, null, owner, true, false);
			if (route != null && route.setTileToMove == tile)
			{
				result.Add(tile);
			}
		}

		result.Sort(delegate(GameMapTile a, GameMapTile b) {
			return start.GetDistance(a).CompareTo(start.GetDistance(b));
		});
		return result;
	}

	/// <summary>
	/// Sets the unit to walk toward goal: onto it when it is reachable, else as far along the
	/// route as the moving range allows. False when no route leads there.
	/// </summary>
	protected static bool MoveToward(CharactersAI ai, GameMapTile goal, bool useportal)
	{
		if (goal == null || goal.IsEqualTile(ai.owner.assets.tile))
		{
			return false;
		}

		GameMapTileWithDistance route = AIManager.instance.FindPathPortalWithDistance(goal, null, ai.owner, true, useportal);
		if (route == null)
		{
			route = AIManager.instance.FindPathPortalWithDistance(goal, null, ai.owner, false, useportal);
		}

		if (route == null || route.setTileToMove.IsEqualTile(ai.owner.assets.tile))
		{
			return false;
		}

		ai.SetMoveTileSkillAIState(route.setTileToMove);
		return true;
	}
}
