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

	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		OnRegisterEventButton(eventBtn, tutorialPanelTrans, uiType, 0);
	}
}
