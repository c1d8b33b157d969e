/// <summary>
/// How the listeners of a lord-info update should apply it.
/// </summary>
public enum LordFlagParameter
{
	None,
	LordGaugeImmediatelyUpdate,
}
