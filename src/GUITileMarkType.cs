/// <summary>
/// Marks drawn on map tiles.
/// </summary>
public enum GUITileMarkType
{
	Destination,
}
