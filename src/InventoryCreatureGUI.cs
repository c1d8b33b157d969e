using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hero inventory: the owned creatures as portraits; refreshed when the creature tables change.
/// It shows the heroes its filter popup (the filter button's) leaves, by the saved sort; a tapped
/// hero opens its detail through the lobby, whose hero menu comes back here.
/// </summary>
public class InventoryCreatureGUI : InventoryBaseGUI
{
	[SerializeField]
	private UIButton uiFilterButton;

	protected override void Awake()
	{
		base.Awake();
		UIEventListener.Get(uiFilterButton.gameObject).onClick += OnFilterButtonPressed;
	}

	/// <summary>
	/// The filter popup of the hero inventory; its close tells the list when the filter changed.
	/// </summary>
	private void OnFilterButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.SortOptionSettingPopup);
		SortOptionSettingPopup popup = GUIManager.instance.GetWindow(WindowType.SortOptionSettingPopup) as SortOptionSettingPopup;
		popup.SetCurrunetFilter(InventoryFilterSaveType.InventroyCreature);
		popup.OpenWindow();
	}

	/// <summary>
	/// The heroes the filter shows, by the saved sort (monsters as the base lists them).
	/// </summary>
	protected override IEnumerable<InventoryDataBase> GetItems()
	{
		if (inventoryKind == InventoryKind.Monster)
			return base.GetItems();
		List<InventoryCreatureData> creatures = InventoryCreatureManager.instance.creatureItems.FindAll(
			creature => !GameRule.NotShowByFilter(CreatureDataManager.GetData(creature.dataId), InventoryFilterSaveType.InventroyCreature));
		GameRule.SortBySortType(creatures, GameConfig.instance.creatureSortType);
		return creatures.ConvertAll(creature => (InventoryDataBase)creature);
	}

	/// <summary>
	/// Rebuilds the shown list after the creature data was reloaded; a closed window waits for its
	/// next open.
	/// </summary>
	public void InitForceByDataTable()
	{
		if (isOpened)
			RefreshList();
	}

	protected override void OnSelectPortrait(PortraitIconBase icon)
	{
		base.OnSelectPortrait(icon);
		MainLobbyGUI lobby = GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI;
		InventoryCreatureData creature = icon.curItem as InventoryCreatureData;
		if (lobby == null || creature == null)
			return;
		CloseWindow();
		lobby.GoToHeroInfo(creature, HeroMenuType.DetailStat);
	}
}
