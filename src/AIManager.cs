using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tile searches of the battle: range shapes around a tile, the path grid's locks (tiles held by
/// characters, the boundary ring of a move), the tiles a unit may move to, members in a skill's
/// area, free tiles for spawning and routes across floors through portals.
/// Grid cells: 0 blocked, 1 walkable, 255 map objects only, 254 not for players (see GameMap).
/// </summary>
public class AIManager
{
	private static AIManager _instance;

	public static AIManager instance
	{
		get
		{
			if (_instance == null)
				_instance = new AIManager();
			return _instance;
		}
	}

	/// <summary>
	/// Tiles the current mover may move to, as Character.RefreshActionMarks found them.
	/// </summary>
	public BetterList<GameMapTile> enableTileBuffer = new BetterList<GameMapTile>();

	// Tiles closed by LockWholeTiles because a character stands there.
	private readonly List<GameMapTile> lockedTiles = new List<GameMapTile>();
	// The ring just outside a move range, and the tiles closed for the mover by SetPasslessTiles.
	private readonly List<GameMapTile> boundaryTiles = new List<GameMapTile>();
	private readonly List<GameMapTile> passlessTiles = new List<GameMapTile>();
	private Character rangeOwner;

	#region range shapes
	/// <summary>
	/// Shapes that end at the caster itself are centred on the caster; the rest on the target.
	/// </summary>
	public CenterAttackType GetCenterAttackType(RangeType rangeType)
	{
		switch (rangeType)
		{
			case RangeType.Normal_Self:
			case RangeType.Square_Self:
			case RangeType.Cross_Self:
			case RangeType.Bearing_Self:
			case RangeType.XCross_Self:
			case RangeType.Piercing1_Self:
			case RangeType.Piercing3_Self:
			case RangeType.Piercing1_Cross_Self:
			case RangeType.Half_Squre_Self:
			case RangeType.All:
				return CenterAttackType.Caster;
			default:
				return CenterAttackType.Taget;
		}
	}

	/// <summary>
	/// Tiles of the centre's floor that the shape can reach. Diamond and cross shapes are exact;
	/// shapes that depend on the caster's facing (sector, piercing, square, bearing) give every
	/// tile within twice the range, and the callers keep what Skill.IsCastableTo or
	/// IsAffectableRange accepts. OnlyEnableTileRange keeps only tiles one can stand on.
	/// </summary>
	public BetterList<PathPoint> GetTypeTiles(RangeType rangeType, int range, PathPoint center, findTileOptions option = findTileOptions.ByCharacter)
	{
		GameMap map = GameStage.currentMap;
		if (map == null || range < 0)
			return null;

		BetterList<PathPoint> result = new BetterList<PathPoint>();
		int reach = range * 2;
		for (int z = 0; z < map.mapLength; z++)
		{
			for (int x = 0; x < map.mapWidth; x++)
			{
				int dz = Mathf.Abs(z - center.Z);
				int dx = Mathf.Abs(x - center.X);
				bool inShape;
				switch (rangeType)
				{
					case RangeType.All:
						inShape = true;
						break;
					case RangeType.Normal:
					case RangeType.Normal_Self:
						inShape = dz + dx <= range;
						break;
					case RangeType.Cross:
					case RangeType.Cross_Self:
						inShape = (dz == 0 || dx == 0) && dz + dx <= range;
						break;
					case RangeType.Vertical:
						inShape = dz == 0;
						break;
					case RangeType.Horizontal:
						inShape = dx == 0;
						break;
					default:
						inShape = dz <= reach && dx <= reach;
						break;
				}
				if (!inShape)
					continue;

				GameMapTile tile = map[center.Y, z, x];
				if (tile == null)
					continue;
				if (option == findTileOptions.OnlyEnableTileRange && !tile.IsPropsMoving && !tile.IsPropsMapObjMoving)
					continue;
				result.Add(new PathPoint(x, center.Y, z));
			}
		}
		return result;
	}

	/// <summary>
	/// The move-range search of a character: like the option form, and remembers the mover for
	/// SetPasslessTiles.
	/// </summary>
	public BetterList<PathPoint> GetTypeTiles(RangeType rangeType, int range, PathPoint center, Character mover)
	{
		rangeOwner = mover;
		return GetTypeTiles(rangeType, range, center, findTileOptions.ByCharacter);
	}

	/// <summary>
	/// Tiles exactly ring steps from the centre (on its floor) where a unit may stand.
	/// </summary>
	public GameMapTile[] GetEnableSpawnMaptiles(int ring, GameMapTile center)
	{
		List<GameMapTile> result = new List<GameMapTile>();
		GameMap map = GameStage.currentMap;
		if (map == null || center == null)
			return result.ToArray();

		for (int z = center.indexZ - ring; z <= center.indexZ + ring; z++)
		{
			int rest = ring - Mathf.Abs(z - center.indexZ);
			AddSpawnable(result, map, center.indexY, z, center.indexX - rest);
			if (rest != 0)
				AddSpawnable(result, map, center.indexY, z, center.indexX + rest);
		}
		return result.ToArray();
	}

	private static void AddSpawnable(List<GameMapTile> list, GameMap map, int y, int z, int x)
	{
		GameMapTile tile = map[y, z, x];
		if (tile != null && tile.IsPropsMoving && !tile.HasCharacterIgnoreItem && !tile.IsPropUnableToSpawn)
			list.Add(tile);
	}

	/// <summary>
	/// A random free tile within range of the centre in the given shape; the centre itself when
	/// it is free and nothing else is; null when nothing is free.
	/// </summary>
	public GameMapTile GetRandomEmptyMapTile(int range, FindShapeType shape, GameMapTile center)
	{
		GameMap map = GameStage.currentMap;
		if (map == null || center == null)
			return null;

		List<GameMapTile> candidates = new List<GameMapTile>();
		for (int z = center.indexZ - range; z <= center.indexZ + range; z++)
		{
			for (int x = center.indexX - range; x <= center.indexX + range; x++)
			{
				int dz = Mathf.Abs(z - center.indexZ);
				int dx = Mathf.Abs(x - center.indexX);
				if (shape == FindShapeType.Diamond && dz + dx > range)
					continue;
				if (shape == FindShapeType.Cross && dz != 0 && dx != 0)
					continue;
				if (shape == FindShapeType.XCross && dz != dx)
					continue;
				AddSpawnable(candidates, map, center.indexY, z, x);
			}
		}
		if (candidates.Count == 0)
			return null;
		return candidates[Random.Range(0, candidates.Count)];
	}

	/// <summary>
	/// The free tile nearest to the current member (the lord's summoning spot); null if none.
	/// </summary>
	public GameMapTile FindTileFromPlayer()
	{
		GameMap map = GameStage.currentMap;
		if (map == null || GameStage.instance == null || GameStage.instance.currentMember == null)
			return null;

		GameMapTile center = GameStage.instance.currentMember.assets.tile;
		if (center == null)
			return null;
		int size = Mathf.Max(map.mapLength, map.mapWidth) * 2;
		for (int ring = 1; ring <= size; ring++)
		{
			GameMapTile[] ringTiles = GetEnableSpawnMaptiles(ring, center);
			if (ringTiles.Length > 0)
				return ringTiles[0];
		}
		return null;
	}
	#endregion

	#region path grid locks
	/// <summary>
	/// The walkable value a tile has by its own properties, as GameMap builds the grid.
	/// </summary>
	private static byte BaseGridValue(GameMapTile tile)
	{
		if (tile.IsPropPlayerNotMoveable)
			return 254;
		if (tile.IsPropsMapObjMoving)
			return 255;
		return tile.IsPropsMoving ? (byte)1 : (byte)0;
	}

	/// <summary>
	/// Closes every tile a character stands on, so paths go around units.
	/// </summary>
	public void LockWholeTiles()
	{
		GameMap map = GameStage.currentMap;
		if (map == null || map.HasTiles == null)
			return;

		for (int i = 0; i < map.HasTiles.Length; i++)
		{
			PathPoint p = map.HasTiles[i];
			GameMapTile tile = map[p.Y, p.Z, p.X];
			if (tile == null || !tile.HasCharacterIgnoreItem || lockedTiles.Contains(tile))
				continue;
			map.SetPathGridTile(tile, 0);
			lockedTiles.Add(tile);
		}
	}

	/// <summary>
	/// Opens again the tiles LockWholeTiles closed.
	/// </summary>
	public void UnLockWholeTiles()
	{
		for (int i = 0; i < lockedTiles.Count; i++)
			EnableResetGrid(lockedTiles[i]);
		lockedTiles.Clear();
	}

	/// <summary>
	/// Gives the tile its own walkable value back.
	/// </summary>
	public void EnableResetGrid(GameMapTile tile)
	{
		if (tile == null || GameStage.currentMap == null)
			return;
		GameStage.currentMap.RestorePathGridTile(tile, BaseGridValue(tile));
	}

	/// <summary>
	/// Closes the tile again (after EnableResetGrid opened it for one walk).
	/// </summary>
	public void DisEnableResetGrid(GameMapTile tile)
	{
		if (tile == null || GameStage.currentMap == null)
			return;
		GameStage.currentMap.SetPathGridTile(tile, 0);
	}

	public bool IsEnableMoveTile(GameMapTile tile)
	{
		if (tile == null || GameStage.currentMap == null)
			return false;
		return GameStage.currentMap.GetPathTileValue(tile) != 0;
	}

	/// <summary>
	/// Notes a tile of the ring just outside a move range (found for a unit of the given side).
	/// </summary>
	public void InputBoudaryTile(CharacterType characterType, GameMapTile tile)
	{
		if (tile != null && !boundaryTiles.Contains(tile))
			boundaryTiles.Add(tile);
	}

	/// <summary>
	/// Lock closes the noted ring tiles; UnLock opens them and the tiles closed for the last
	/// mover, and forgets both.
	/// </summary>
	public void LockReleaseBoundarayTile(TileLockBuffer lockBuffer)
	{
		GameMap map = GameStage.currentMap;
		if (map == null)
			return;

		if (lockBuffer == TileLockBuffer.Lock)
		{
			for (int i = 0; i < boundaryTiles.Count; i++)
				map.SetPathGridTile(boundaryTiles[i], 0);
			return;
		}
		if (lockBuffer == TileLockBuffer.UnLock)
		{
			for (int i = 0; i < boundaryTiles.Count; i++)
				EnableResetGrid(boundaryTiles[i]);
			for (int i = 0; i < passlessTiles.Count; i++)
				EnableResetGrid(passlessTiles[i]);
			boundaryTiles.Clear();
			passlessTiles.Clear();
		}
	}

	public void ClearTileBuffer()
	{
		enableTileBuffer.Clear();
	}

	public void SetMoveableTile(Character mover, GameMapTile tile)
	{
		if (tile == null)
			return;
		for (int i = 0; i < enableTileBuffer.size; i++)
		{
			if (enableTileBuffer[i] == tile)
				return;
		}
		enableTileBuffer.Add(tile);
	}

	/// <summary>
	/// Closes the tiles held by units of other camps than the last mover's, so its paths do not
	/// pass through opponents (allies can be passed). LockReleaseBoundarayTile(UnLock) opens them.
	/// </summary>
	public void SetPasslessTiles()
	{
		GameMap map = GameStage.currentMap;
		if (map == null || rangeOwner == null || map.HasTiles == null)
			return;

		for (int i = 0; i < map.HasTiles.Length; i++)
		{
			PathPoint p = map.HasTiles[i];
			GameMapTile tile = map[p.Y, p.Z, p.X];
			if (tile == null || !tile.HasCharacterIgnoreItem)
				continue;
			Character holder = tile.character;
			if (holder == rangeOwner || holder.camp == rangeOwner.camp)
				continue;
			map.SetPathGridTile(tile, 0);
			passlessTiles.Add(tile);
		}
	}
	#endregion

	#region members in range
	/// <summary>
	/// Characters in the skill's effect area (centred on the caster's tile or the target's, as the
	/// shape says). isCheckTargetType keeps only those the skill may target; includeMapObject
	/// lets map objects count.
	/// </summary>
	public List<Character> FindMembersInSkillEffectRange(Character caster, GameMapTile casterTile, Skill skill, Character castTarget, bool isCheckTargetType, bool includeMapObject = false)
	{
		List<Character> result = new List<Character>();
		if (caster == null || skill == null || castTarget == null || castTarget.assets == null)
			return result;

		GameMapTile center = skill.IsCastFromOwner() ? casterTile : castTarget.assets.tile;
		if (center == null)
			return result;

		BetterList<PathPoint> tiles = GetTypeTiles((RangeType)skill.data.skillEffectRangeType, skill.GetSkillEffectRange(),
			new PathPoint(center.indexX, center.indexY, center.indexZ), findTileOptions.OnlyEnableTileRange);
		if (tiles == null)
			return result;

		for (int i = 0; i < tiles.size; i++)
		{
			GameMapTile tile = GameStage.currentMap[tiles[i].Y, tiles[i].Z, tiles[i].X];
			if (tile == null || !tile.HasCharacterIgnoreItem)
				continue;
			Character member = tile.character;
			if (member == null || member.DropOut || member.Destroyed)
				continue;
			if (!includeMapObject && member is MapObject)
				continue;
			if (!skill.IsAffectableRange(caster, center, tile))
				continue;
			if (isCheckTargetType && !skill.IsProperSkillTargetType(caster, member))
				continue;
			if (!result.Contains(member))
				result.Add(member);
		}
		return result;
	}

	/// <summary>
	/// The caster's living allies, nearest to the tile first; the caster itself only when
	/// includeCaster is set.
	/// </summary>
	public List<Character> FindMembersFromCasterAlly(Character caster, GameMapTile tile, bool includeCaster, Skill skill)
	{
		List<Character> result = new List<Character>();
		if (caster == null || caster.camp == null || tile == null)
			return result;

		foreach (Character member in caster.camp)
		{
			if (member == null || member.DropOut || member.Destroyed || member.stats.IsDead())
				continue;
			if (member == caster && !includeCaster)
				continue;
			result.Add(member);
		}
		result.Sort((a, b) => tile.GetDistance(a.assets.tile).CompareTo(tile.GetDistance(b.assets.tile)));
		return result;
	}
	#endregion

	#region routes
	/// <summary>
	/// The route from the character's tile to the destination: one leg on the start floor, or,
	/// when the destination lies on another floor, a leg to a portal of the start floor whose link
	/// leads to the destination's floor and a leg from the linked tile on. Null when no route.
	/// </summary>
	public List<PathFinderFloor> FindPathWithPortal(Character mover, GameMapTile from, GameMapTile to)
	{
		GameMap map = GameStage.currentMap;
		if (map == null || from == null || to == null)
			return null;

		bool isPlayer = mover != null && !mover.DropOut && mover.characterType == CharacterType.Player;
		if (from.indexY == to.indexY)
		{
			List<PathFinderNode> path = map.FindPath(from, to, true, mover is MapObject);
			if (path == null)
				return null;
			List<PathFinderFloor> single = new List<PathFinderFloor>();
			single.Add(new PathFinderFloor(from.indexY, path));
			return single;
		}

		List<PathFinderFloor> best = null;
		int bestLength = int.MaxValue;
		if (map.portals == null || from.indexY >= map.portals.Length)
			return null;
		foreach (GameMapPortal portal in map.portals[from.indexY])
		{
			if (portal == null || portal.IsClosedLink || portal.linkedPortal == null)
				continue;
			GameMapTile entry = portal.tile;
			GameMapTile exit = portal.linkedPortal.tile;
			if (entry == null || exit == null || exit.indexY != to.indexY)
				continue;
			List<PathFinderNode> first = map.FindPath(from, entry, true, mover is MapObject);
			List<PathFinderNode> second = map.FindPath(exit, to, true, mover is MapObject);
			if (first == null || second == null)
				continue;
			int length = first.Count + second.Count;
			if (length >= bestLength)
				continue;
			bestLength = length;
			best = new List<PathFinderFloor>();
			best.Add(new PathFinderFloor(from.indexY, first));
			best.Add(new PathFinderFloor(to.indexY, second));
		}
		return best;
	}

	/// <summary>
	/// For a unit that cannot reach its goal this turn: the farthest free tile of the route to
	/// toMoveTile that lies within its moving range, and the route's length plus the distance
	/// from toMoveTile to the opponent. avoidOccupied routes around other units; otherwise the
	/// route may pass them. isFindPortal also takes routes through portals. Null when no route.
	/// </summary>
	public GameMapTileWithDistance FindPathPortalWithDistance(GameMapTile toMoveTile, GameMapTile opponentTile, Character owner, bool avoidOccupied, bool isFindPortal)
	{
		GameMap map = GameStage.currentMap;
		if (map == null || owner == null || toMoveTile == null || owner.assets.tile == null)
			return null;

		GameMapTile start = owner.assets.tile;
		if (!isFindPortal && start.indexY != toMoveTile.indexY)
			return null;

		if (avoidOccupied)
			LockWholeTiles();
		// The start and goal cells stay open for the search itself.
		EnableResetGrid(start);
		EnableResetGrid(toMoveTile);
		List<PathFinderFloor> route = FindPathWithPortal(owner, start, toMoveTile);
		if (avoidOccupied)
			UnLockWholeTiles();
		if (route == null)
			return null;

		// Walk the legs from the start, keeping the last free tile within the moving range.
		int movingRange = owner.stats.movingRange;
		int walked = 0;
		GameMapTile moveTile = start;
		int length = 0;
		for (int leg = 0; leg < route.Count; leg++)
		{
			List<PathFinderNode> path = route[leg].path;
			length += path.Count - 1;
			for (int n = path.Count - 2; n >= 0; n--)
			{
				walked++;
				if (walked > movingRange)
					break;
				GameMapTile tile = map[route[leg].floor, path[n].X, path[n].Y];
				if (tile != null && (!tile.HasCharacterIgnoreItem || tile.character == owner))
					moveTile = tile;
			}
		}
		int rest = opponentTile != null ? toMoveTile.GetDistance(opponentTile) : 0;
		return new GameMapTileWithDistance(moveTile, length + rest);
	}
	#endregion

	/// <summary>
	/// Forgets every lock and buffer of the finished stage.
	/// </summary>
	public void ClearAIManager()
	{
		lockedTiles.Clear();
		boundaryTiles.Clear();
		passlessTiles.Clear();
		enableTileBuffer.Clear();
		rangeOwner = null;
	}
}
