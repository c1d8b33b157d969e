/// <summary>
/// None at 0, then Phase1 to Phase4 take the values 1 to 4.
/// </summary>
public enum StatDisplayType
{
	None,
	Phase1,
	Phase2,
	Phase3,
	Phase4
}
