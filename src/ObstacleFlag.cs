/*
 * Bit flags, one per bit from 0 to 6, combined with bitwise OR.
 */
using System;

[Flags]
public enum ObstacleFlag
{
	None = 0,
	Finder = 1 << 0,
	Target = 1 << 1,
	MapObjectOnTargetTile = 1 << 2,
	Ally = 1 << 3,
	Opponent = 1 << 4,
	MapObject = 1 << 5,
	MapItem = 1 << 6,
	/// <summary>
	/// 2147483647 is int.MaxValue, so All sets every non-sign bit, including bits no member names.
	/// </summary>
	All = 2147483647
}
