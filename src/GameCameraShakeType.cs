/// <summary>
/// Camera shake kinds, where Sine is the only value and the default.
/// </summary>
public enum GameCameraShakeType
{
	Sine
}
