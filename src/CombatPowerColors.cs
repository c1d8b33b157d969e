/// <summary>
/// The colours of a combat power compared with another: higher first, then lower; Count sizes
/// the colour list.
/// </summary>
public enum CombatPowerColors
{
	Higher,
	Lower,
	Count,
}
