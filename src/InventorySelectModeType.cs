/// <summary>
/// What an inventory window is opened to pick.
/// </summary>
public enum InventorySelectModeType
{
	Ingredient,
}
