/// <summary>
/// Callback type taking a from-position, a position, a node type and two integer costs, and
/// returning nothing.
/// </summary>
public delegate void PathFinderDebugHandler(int fromX, int fromY, int x, int y, PathFinderNodeType type, int totalCost, int cost);
