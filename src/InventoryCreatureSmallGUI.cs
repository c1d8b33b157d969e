/// <summary>
/// Small creature picker used for mercenaries and expedition members; the type names what the
/// pick is for and is kept until the next call.
/// </summary>
public class InventoryCreatureSmallGUI : InventoryBaseGUI
{
	private SmallInventoryType inventoryType;

	public void SetInventoryType(SmallInventoryType type)
	{
		inventoryType = type;
		maxSelectCount = 1;
	}

	public override bool OpenWindow()
	{
		bool opened = base.OpenWindow();
		RefreshList();
		return opened;
	}
}
