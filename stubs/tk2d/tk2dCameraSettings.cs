// Stand-in for 2D Toolkit's camera settings: how the orthographic view is sized and where its
// origin lies (written from the game's calls).
[System.Serializable]
public class tk2dCameraSettings
{
	public enum OrthographicType
	{
		PixelsPerMeter,
		OrthographicSize
	}

	public enum OrthographicOrigin
	{
		BottomLeft,
		Center
	}

	// The game's maps are laid out in native pixels, so one pixel is one world unit.
	public OrthographicType orthographicType = OrthographicType.PixelsPerMeter;
	public OrthographicOrigin orthographicOrigin = OrthographicOrigin.Center;
	public float orthographicPixelsPerMeter = 1f;
	public float orthographicSize = 1f;
}
