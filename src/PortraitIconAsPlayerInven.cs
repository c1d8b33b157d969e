using UnityEngine;

/// <summary>
/// Portrait icon of an owned hero in the hero inventories: its illustration (the worn costume's),
/// its level and the mark of a selected hero. dataID is the hero's creature id.
/// </summary>
public class PortraitIconAsPlayerInven : PortraitIconBase
{
#pragma warning disable 649
	[SerializeField] private UILabel uiLevelLabel;
	[SerializeField] private GameObject uiSelectMark;
#pragma warning restore 649

	/// <summary>
	/// Handlers are added here and removed in OnDisable, as the rune icon does, so a disabled icon
	/// never reacts to taps and re-enabling does not add them twice.
	/// </summary>
	private void OnEnable()
	{
		UIEventListener listener = UIEventListener.Get(gameObject);
		listener.onClick += OnSelectIcon;
		listener.onPress += OnSelectLongTab;
	}

	private void OnDisable()
	{
		UIEventListener listener = UIEventListener.Get(gameObject);
		listener.onClick -= OnSelectIcon;
		listener.onPress -= OnSelectLongTab;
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
