using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tiles that carry a mark attribute this action (move range, cast range, targets) and the
/// one unit collider that takes touches; drawn and cleared together.
/// </summary>
public static class TileCache
{
	private static readonly List<GameMapTile> attributeTiles = new List<GameMapTile>();
	private static CapsuleCollider touchCollider;

	public static void AddAttributeTile(GameMapTile tile)
	{
		if (tile != null && !attributeTiles.Contains(tile))
			attributeTiles.Add(tile);
	}

	/// <summary>
	/// Puts the mark of its attribute on each cached tile for the action now chosen.
	/// </summary>
	public static void DisplayTileAttribute(ActionPhase actionPhase)
	{
		for (int i = attributeTiles.Count - 1; i >= 0; i--)
		{
			GameMapTile tile = attributeTiles[i];
			if (tile == null)
			{
				attributeTiles.RemoveAt(i);
				continue;
			}
			if (tile.attribute != TileAttribute.None)
				tile.SetTileMark(tile.attribute);
		}
	}

	/// <summary>
	/// Takes the attribute and mark off every cached tile and forgets them.
	/// </summary>
	public static void ClearAttributeTiles(bool useDelay)
	{
		for (int i = 0; i < attributeTiles.Count; i++)
		{
			GameMapTile tile = attributeTiles[i];
			if (tile == null)
				continue;
			tile.AttributeSet(TileAttribute.None);
			tile.ClearTileMark(useDelay);
		}
		attributeTiles.Clear();
	}

	public static void SetTouchCollier(CapsuleCollider collider)
	{
		touchCollider = collider;
	}

	/// <summary>
	/// Turns the registered unit collider off and forgets it.
	/// </summary>
	public static void ClearTouchCollier()
	{
		if (touchCollider != null)
			touchCollider.enabled = false;
		touchCollider = null;
	}
}
