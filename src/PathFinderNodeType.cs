/// <summary>
/// Each member has its own single-bit value, so combining them with bitwise OR never makes two
/// members collide.
/// </summary>
public enum PathFinderNodeType
{
	Start = 1,
	End = 2,
	Open = 4,
	Close = 8,
	Current = 0x10,
	Path = 0x20
}
