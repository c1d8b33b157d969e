using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Equipment inventory: the owned equipment as portraits, the worn pieces with the others, by the
/// saved equipment sort, found again by instance id; made again when pieces move or change.
/// </summary>
public class InventoryEquipGUI : InventoryBaseGUI
{
	private bool isSellMode;

	protected override void OnEnable()
	{
		base.OnEnable();
		EventGenerator.instance.OnEquipInventory += OnEquipInventory;
		EventGenerator.instance.OnMultipleEquipInventory += OnMultipleEquipInventory;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		EventGenerator.instance.OnEquipInventory -= OnEquipInventory;
		EventGenerator.instance.OnMultipleEquipInventory -= OnMultipleEquipInventory;
	}

	private void OnEquipInventory(EquipInventoryEventType invenEvent, long equipInstanceID, bool isSuccess, long creatureInstanceID)
	{
		RefreshList();
	}

	private void OnMultipleEquipInventory(MultipleEquipInventoryEventType invenEvent, List<long> equipInstanceIDs, bool isSuccess, List<long> creatureInstanceIDs)
	{
		RefreshList();
	}

	/// <summary>
	/// In sell mode only the pieces that can be sold: neither worn nor locked.
	/// </summary>
	protected override IEnumerable<InventoryDataBase> GetItems()
	{
		List<InventoryEquipmentData> pieces = new List<InventoryEquipmentData>(InventoryEquipmentManager.instance.equipmentItems);
		if (!isSellMode)
			pieces.AddRange(InventoryEquipmentManager.instance.usedEquipmentItems);
		if (isSellMode)
			pieces.RemoveAll(piece => piece.IsDisAssemblyLock());
		GameRule.SortBySortType(pieces, GameConfig.instance.equipSortType);
		foreach (InventoryEquipmentData equip in pieces)
			yield return equip;
	}

	protected override PortraitIconBase GetIconPrefab(WidgetGUIPrefabs prefabs)
	{
		return prefabs.equipIconPrefab;
	}

	protected override int[] sortKeys
	{
		get
		{
			return new int[] { (int)InventoryEquipSortType.Grade, (int)InventoryEquipSortType.Quality, (int)InventoryEquipSortType.Enchant,
				(int)InventoryEquipSortType.DataID, (int)InventoryEquipSortType.Time };
		}
	}

	protected override string GetSortKeyName(int key)
	{
		return StringTableManager.GetString((InventoryEquipSortType)key);
	}

	protected override int savedSortKey
	{
		get { return (int)GameConfig.instance.equipSortType; }
		set { GameConfig.instance.equipSortType = (InventoryEquipSortType)value; }
	}

	/// <summary>
	/// In sell mode any number of pieces are picked (for selling), otherwise one; the list is made
	/// again with none picked.
	/// </summary>
	public void SetSellMode(bool sellMode)
	{
		isSellMode = sellMode;
		maxSelectCount = sellMode ? InventoryEquipmentManager.instance.equipmentItems.Count : 1;
		OpenInventory();
	}

	/// <summary>
	/// The instance ids of the picked pieces.
	/// </summary>
	public List<long> selectedInstanceIds
	{
		get
		{
			List<long> ids = new List<long>();
			foreach (PortraitIconBase icon in selectedPortraits)
				ids.Add(icon.curItem.instanceId);
			return ids;
		}
	}

	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		OnRegisterEventButton(eventBtn, tutorialPanelTrans, uiType, 0);
	}
}
