/// <summary>
/// Hero inventory: the owned creatures as portraits; refreshed when the creature tables change.
/// </summary>
public class InventoryCreatureGUI : InventoryBaseGUI
{
	/// <summary>
	/// Rebuilds the shown list after the creature data was reloaded; a closed window waits for its
	/// next open.
	/// </summary>
	public void InitForceByDataTable()
	{
		if (isOpened)
			RefreshList();
	}
}
