/// <summary>
/// Int enum saying when an effect applies: never, while casting, or at action start.
/// </summary>
public enum EffectTakeTiming
{
	None,
	Casting,
	StartAction
}
