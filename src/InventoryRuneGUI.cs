using System.Collections.Generic;

/// <summary>
/// Rune inventory: the owned runes as portraits, found again by instance id.
/// </summary>
public class InventoryRuneGUI : InventoryBaseGUI
{
	protected override IEnumerable<InventoryDataBase> GetItems()
	{
		foreach (InventoryRuneData rune in InventoryRuneManager.instance.RuneItems)
			yield return rune;
	}

	protected override PortraitIconBase GetIconPrefab(WidgetGUIPrefabs prefabs)
	{
		return prefabs.RuneIconPrefab;
	}
}
