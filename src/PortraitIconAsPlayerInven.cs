using UnityEngine;

/// <summary>
/// Portrait icon of an owned hero in the hero inventories: its illustration (the worn costume's),
/// its level and the mark of a selected hero. dataID is the hero's creature id.
/// </summary>
public class PortraitIconAsPlayerInven : PortraitIconBase
{
	[SerializeField]
	private UILabel uiLevelLabel;
	[SerializeField]
	private GameObject uiSelectMark;

	private void OnEnable()
	{
		HookTouch(true);
	}

	private void OnDisable()
	{
		HookTouch(false);
	}

	public override void UpdateDisplay(InventoryDataBase item)
	{
		base.UpdateDisplay(item);
		InventoryCreatureData creature = item as InventoryCreatureData;
		if (creature == null)
			return;

		dataID = creature.dataId;
		uiCreatureIlust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, creature.iconName);
		uiCreatureIlust.spriteName = creature.iconName;
		UpdateDisplayAtLevel(creature.level);
		UpdateDisplayAtSelect(false);
	}

	public override void UpdateDisplayAtLevel(int level)
	{
		uiLevelLabel.text = string.Format("Lv.{0}", level);
	}

	public override void UpdateDisplayAtSelect(bool selected)
	{
		isSelected = selected;
		uiSelectMark.SetActive(selected);
	}
}
