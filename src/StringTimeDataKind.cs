/// <summary>
/// The define column of the time string list: which kind of time a string id holds.
/// </summary>
public enum StringTimeDataKind
{
	Datetime,
}
