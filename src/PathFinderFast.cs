using System.Collections.Generic;

/// <summary>
/// A* search over one floor's path grid (GameMap.pathGridwithHeight[floor], indexed [z, x]).
/// Cell values: 0 blocked, 1 walkable, 255 walkable for map objects only, 254 not walkable for
/// players. A path comes back from the end cell to the start cell (the start is the last entry),
/// one PathFinderNode per cell with X the grid row (z) and Y the column (x); null when there is
/// no path within SearchLimit closed cells.
/// </summary>
public class PathFinderFast
{
	private const byte Blocked = 0;
	private const byte MapObjectOnly = 255;
	private const byte PlayerNotMoveable = 254;

	private static readonly int[,] StraightSteps = { { 0, -1 }, { 1, 0 }, { 0, 1 }, { -1, 0 } };
	private static readonly int[,] DiagonalSteps = { { 0, -1 }, { 1, 0 }, { 0, 1 }, { -1, 0 }, { 1, -1 }, { 1, 1 }, { -1, 1 }, { -1, -1 } };

	private byte[,] grid;
	private readonly List<PathFinderNode> reusedPath = new List<PathFinderNode>();

	public HeuristicFormula Formula { get; set; }
	public bool Diagonals { get; set; }
	public bool HeavyDiagonals { get; set; }
	public int HeuristicEstimate { get; set; }
	public bool PunishChangeDirection { get; set; }
	public bool TieBreaker { get; set; }
	public int SearchLimit { get; set; }
	public bool ReopenCloseNodes { get; set; }
	public bool DebugProgress { get; set; }
	public bool DebugFoundPath { get; set; }

	public PathFinderFast(byte[,] grid)
	{
		this.grid = grid;
		HeuristicEstimate = 2;
		SearchLimit = 2000;
	}

	public void ResetGrid(byte[,] grid)
	{
		this.grid = grid;
	}

	/// <summary>
	/// isNewList gives the caller its own list; otherwise one list kept here is refilled on each
	/// call. isMapObject opens the map-object cells (255); isPlayer closes the cells players may
	/// not enter (254).
	/// </summary>
	public List<PathFinderNode> FindPath(Point start, Point end, bool isNewList, bool isMapObject, bool isPlayer)
	{
		int rows = grid.GetLength(0);
		int cols = grid.GetLength(1);
		if (!IsInside(start, rows, cols) || !IsInside(end, rows, cols))
			return null;
		if (!IsWalkable(grid[end.X, end.Y], isMapObject, isPlayer))
			return null;

		int[,] steps = Diagonals ? DiagonalSteps : StraightSteps;
		int stepCount = steps.GetLength(0);

		// Costs are kept in steps scaled by 1000, so a turn penalty of 1 only breaks ties between
		// paths of the same length and never makes a path longer.
		const int StepCost = 1000;
		int[,] g = new int[rows, cols];
		int[,] parent = new int[rows, cols];
		int[,] lastDir = new int[rows, cols];
		bool[,] closed = new bool[rows, cols];
		for (int r = 0; r < rows; r++)
		{
			for (int c = 0; c < cols; c++)
			{
				g[r, c] = int.MaxValue;
				parent[r, c] = -1;
				lastDir[r, c] = -1;
			}
		}

		List<PathFinderNode> open = new List<PathFinderNode>();
		g[start.X, start.Y] = 0;
		open.Add(MakeNode(start.X, start.Y, start.X, start.Y, 0, Heuristic(start.X, start.Y, end) * StepCost));

		int closedCount = 0;
		while (open.Count > 0)
		{
			int best = 0;
			for (int i = 1; i < open.Count; i++)
			{
				if (open[i].F < open[best].F || (open[i].F == open[best].F && open[i].H < open[best].H))
					best = i;
			}
			PathFinderNode node = open[best];
			open.RemoveAt(best);
			if (closed[node.X, node.Y] || node.G > g[node.X, node.Y])
				continue;

			closed[node.X, node.Y] = true;
			closedCount++;
			if (node.X == end.X && node.Y == end.Y)
				return BuildPath(end, parent, cols, isNewList);
			if (SearchLimit > 0 && closedCount > SearchLimit)
				return null;

			for (int d = 0; d < stepCount; d++)
			{
				int nx = node.X + steps[d, 0];
				int ny = node.Y + steps[d, 1];
				if (nx < 0 || ny < 0 || nx >= rows || ny >= cols)
					continue;
				if (!IsWalkable(grid[nx, ny], isMapObject, isPlayer))
					continue;
				if (closed[nx, ny] && !ReopenCloseNodes)
					continue;

				int cost = StepCost;
				if (d >= 4 && HeavyDiagonals)
					cost = StepCost * 2;
				if (PunishChangeDirection && lastDir[node.X, node.Y] >= 0 && lastDir[node.X, node.Y] != d)
					cost += 1;

				int newG = node.G + cost;
				if (newG >= g[nx, ny])
					continue;

				g[nx, ny] = newG;
				parent[nx, ny] = node.X * cols + node.Y;
				lastDir[nx, ny] = d;
				closed[nx, ny] = false;
				int h = Heuristic(nx, ny, end) * StepCost;
				open.Add(MakeNode(nx, ny, node.X, node.Y, newG, h));
			}
		}
		return null;
	}

	private static bool IsInside(Point p, int rows, int cols)
	{
		return p.X >= 0 && p.Y >= 0 && p.X < rows && p.Y < cols;
	}

	private static bool IsWalkable(byte value, bool isMapObject, bool isPlayer)
	{
		if (value == Blocked)
			return false;
		if (value == MapObjectOnly)
			return isMapObject;
		if (value == PlayerNotMoveable)
			return !isPlayer;
		return true;
	}

	private int Heuristic(int x, int y, Point end)
	{
		int dx = System.Math.Abs(x - end.X);
		int dy = System.Math.Abs(y - end.Y);
		return Diagonals ? System.Math.Max(dx, dy) : dx + dy;
	}

	private static PathFinderNode MakeNode(int x, int y, int px, int py, int g, int h)
	{
		PathFinderNode node = new PathFinderNode();
		node.X = x;
		node.Y = y;
		node.PX = px;
		node.PY = py;
		node.G = g;
		node.H = h;
		node.F = g + h;
		return node;
	}

	private List<PathFinderNode> BuildPath(Point end, int[,] parent, int cols, bool isNewList)
	{
		List<PathFinderNode> path = isNewList ? new List<PathFinderNode>() : reusedPath;
		path.Clear();
		int x = end.X;
		int y = end.Y;
		while (true)
		{
			int p = parent[x, y];
			int px = p < 0 ? x : p / cols;
			int py = p < 0 ? y : p % cols;
			path.Add(MakeNode(x, y, px, py, 0, 0));
			if (p < 0)
				break;
			x = px;
			y = py;
		}
		return path;
	}
}
