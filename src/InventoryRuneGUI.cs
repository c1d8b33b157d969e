/*
 * The base inventory GUI drives the list. This class supplies the rune items, the rune icon
 * prefab, the sort keys it offers with their labels, and a saved key kept in
 * GameConfig.RuneSortType. Any single or multiple rune inventory event rebuilds the list through
 * RefreshList, but only while the window is enabled.
 */
using System.Collections.Generic;

/// <summary>
/// Rune inventory: the owned runes as portraits, the worn ones with the others, by the saved rune
/// sort, found again by instance id; made again when runes move or change.
/// </summary>
public class InventoryRuneGUI : InventoryBaseGUI
{
	/// <summary>
	/// The base class is enabled first, then the rune events are bound; OnDisable undoes both in
	/// the same order.
	/// </summary>
	protected override void OnEnable()
	{
		base.OnEnable();
		EventGenerator.instance.OnRuneInventory += OnRuneInventory;
		EventGenerator.instance.OnMultipleRuneInventory += OnMultipleRuneInventory;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		EventGenerator.instance.OnRuneInventory -= OnRuneInventory;
		EventGenerator.instance.OnMultipleRuneInventory -= OnMultipleRuneInventory;
	}

	/// <summary>
	/// Refreshes whatever the event type or isSuccess, so a failed change also rebuilds the list.
	/// </summary>
	private void OnRuneInventory(RuneInventoryEventType invenEvent, long runeInstanceID, bool isSuccess, long creatureInstanceID)
	{
		RefreshList();
	}

	private void OnMultipleRuneInventory(MultipleRuneInventoryEventType invenEvent, List<long> runeInstanceIDs, bool isSuccess, List<long> creatureInstanceIDs)
	{
		RefreshList();
	}

	protected override IEnumerable<InventoryDataBase> GetItems()
	{
		// Copying RuneItems into a new list means appending the worn runes and sorting never
		// touches the manager's lists.
		List<InventoryRuneData> runes = new List<InventoryRuneData>(InventoryRuneManager.instance.RuneItems);
		runes.AddRange(InventoryRuneManager.instance.usedRuneItems);
		// Sorts by the same setting that savedSortKey writes, so a new key takes effect on the
		// next GetItems.
		GameRule.SortBySortType(runes, GameConfig.instance.RuneSortType);
		// An iterator, so the list is built only when enumeration starts, and each enumeration
		// builds it again.
		foreach (InventoryRuneData rune in runes)
			yield return rune;
	}

	protected override PortraitIconBase GetIconPrefab(WidgetGUIPrefabs prefabs)
	{
		return prefabs.RuneIconPrefab;
	}

	protected override int[] sortKeys
	{
		get
		{
			// A new array is built on every get; None is left out, so it is never offered as a
			// key.
			return new int[] { (int)InventoryRuneSortType.Grade, (int)InventoryRuneSortType.Quality, (int)InventoryRuneSortType.Enchant,
				(int)InventoryRuneSortType.DataID, (int)InventoryRuneSortType.Time };
		}
	}

	protected override string GetSortKeyName(int key)
	{
		// The int key is cast back to the enum to look up its label.
		return StringTableManager.GetString((InventoryRuneSortType)key);
	}

	/// <summary>
	/// For example, setting 3 stores InventoryRuneSortType.Enchant, and reading gives 3 back.
	/// </summary>
	protected override int savedSortKey
	{
		get { return (int)GameConfig.instance.RuneSortType; }
		set { GameConfig.instance.RuneSortType = (InventoryRuneSortType)value; }
	}
}
