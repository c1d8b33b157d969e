/// <summary>
/// The world map's route layout: a route row's routeId says which path of its region it lies on.
/// </summary>
public class Map
{
	public enum RoutePath
	{
		MID,
	}
}
