/// <summary>
/// Request states run from None at 0 to Failed at 3, with Max at 4.
/// </summary>
public enum EnterToyStatus
{
	None,
	Requested,
	Passed,
	Failed,
	Max
}
