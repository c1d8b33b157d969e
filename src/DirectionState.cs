/// <summary>
/// A direction state, which is either Off or On.
/// </summary>
public enum DirectionState
{
	Off,
	On
}
