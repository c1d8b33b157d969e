/// <summary>
/// A map tile's sprite and the colour it had before it was tinted as a place no creature may be
/// spawned on, so the colour can be put back.
/// </summary>
public class TileColorInfo
{
	public readonly tk2dSprite currentTileSprite;
	public readonly UnityEngine.Color currentColor;

	public TileColorInfo(tk2dSprite tileSprite, UnityEngine.Color color)
	{
		currentTileSprite = tileSprite;
		currentColor = color;
	}
}
