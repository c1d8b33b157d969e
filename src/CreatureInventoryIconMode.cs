/// <summary>
/// Icon display modes: BigIconMode 0, SmalliconMode 1, None 2.
/// </summary>
public enum CreatureInventoryIconMode
{
	BigIconMode,
	SmalliconMode,
	None
}
