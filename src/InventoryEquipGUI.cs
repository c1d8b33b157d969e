using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Equipment inventory: the owned equipment as portraits, found again by instance id.
/// </summary>
public class InventoryEquipGUI : InventoryBaseGUI
{
	protected override IEnumerable<InventoryDataBase> GetItems()
	{
		foreach (InventoryEquipmentData equip in InventoryEquipmentManager.instance.equipmentItems)
			yield return equip;
	}

	protected override PortraitIconBase GetIconPrefab(WidgetGUIPrefabs prefabs)
	{
		return prefabs.equipIconPrefab;
	}

	/// <summary>
	/// In sell mode any number of pieces are picked (for selling), otherwise one; the list is made
	/// again with none picked.
	/// </summary>
	public void SetSellMode(bool sellMode)
	{
		maxSelectCount = sellMode ? InventoryEquipmentManager.instance.equipmentItems.Count : 1;
		OpenInventory();
	}

	/// The instance ids of the picked pieces.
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
