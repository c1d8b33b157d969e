/// <summary>
/// None is 255, so a zeroed field reads as MovableTile; Count is 16 yet
/// NonMovableTileInMovingRange at 17 lies past it, so loops up to Count skip it.
/// </summary>
public enum TileAttribute : byte
{
	None = byte.MaxValue,
	MovableTile = 0,
	NonMovableTile = 1,
	CastableTile = 2,
	CastableTileWithAlly = 3,
	CastableTileWithEnemy = 4,
	AffectedTile = 5,
	AffectedTileWithAlly = 6,
	AffectedTileWithEnemy = 7,
	SelectedObject = 8,
	LockonObject = 9,
	TransparentTile = 10,
	AppointAttack = 11,
	OpponentAppointAttack = 12,
	AllAppointAttack = 13,
	TeleportAffectedTile = 14,
	TeleportAffectedAlly = 15,
	Count = 16,
	/// <summary>
	/// Sits above Count.
	/// </summary>
	NonMovableTileInMovingRange = 17
}
