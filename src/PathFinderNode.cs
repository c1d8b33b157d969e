/// <summary>
/// A mutable value type of seven public int fields, copied whole on each assignment.
/// </summary>
public struct PathFinderNode
{
	public int F;

	public int G;

	public int H;

	public int X;

	public int Y;

	public int PX;

	public int PY;
}
