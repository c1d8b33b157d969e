/// <summary>
/// Base stat lines of a rune (the nine bonus fields of InventoryRuneData.GetStatStringAtIndex); None
/// is past the last, so it is their number.
/// </summary>
public enum RuneOptionIndex
{
	None = 9,
}
