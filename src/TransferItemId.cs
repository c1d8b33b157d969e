/// <summary>
/// Items that divert equipment of each grade; the common one is the default divert item 0x100001.
/// </summary>
public enum TransferItemId
{
	I_CHANGE_COMMON = 0x100001,
	I_CHANGE_RARE,
	I_CHANGE_EPIC,
	I_CHANGE_LEGEND,
	I_CHANGE_ELEGEND,
}
