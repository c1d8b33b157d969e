/// <summary>
/// Index of each flag in GameMapTile.generalProps, in the order the map file stores them:
/// moving allowed, map-object moving, unable to spawn, has tag, players may not move there.
/// </summary>
public enum TilePropertyPosition
{
	Property = 0,
	MapObjMoving = 1,
	UnableToSpawn = 2,
	HasTag = 3,
	PlayerNotMoveable = 4
}
