using System.Collections.Generic;

/// <summary>
/// One floor's leg of a route found by AIManager.FindPathWithPortal: the floor index and the
/// path on it (end first, start last, as PathFinderFast gives it).
/// </summary>
public class PathFinderFloor
{
	public int floor;
	public List<PathFinderNode> path;

	public PathFinderFloor(int floor, List<PathFinderNode> path)
	{
		this.floor = floor;
		this.path = path;
	}
}
