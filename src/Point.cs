/// <summary>
/// A cell of one floor's path grid; GameMap passes (z, x), so X is the grid row and Y the column.
/// </summary>
public struct Point
{
	public int X;
	public int Y;

	public Point(int x, int y)
	{
		X = x;
		Y = y;
	}
}
