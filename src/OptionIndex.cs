/// <summary>
/// Potential slots of a rune (InventoryRuneData.GetPotentialStringAtIndex takes 0 to 3); Count is
/// their number.
/// </summary>
public enum OptionIndex
{
	Count = 4,
}
