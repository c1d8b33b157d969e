/// <summary>
/// Directing effects of the battle camera.
/// </summary>
public enum GameDirectionType
{
	Critical,
}
