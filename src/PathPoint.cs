/// <summary>
/// A tile index on the map (X across, Y the floor, Z along), as GameMap[Y, Z, X] reads it. A struct,
/// so arrays of it can be filled field by field.
/// </summary>
public struct PathPoint
{
	public int X;
	public int Y;
	public int Z;

	public PathPoint(int x, int y, int z)
	{
		X = x;
		Y = y;
		Z = z;
	}
}
