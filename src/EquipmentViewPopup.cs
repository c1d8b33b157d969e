/*
 * Fills the popup's fixed rows with a saved team's members. SetData picks the member list by data
 * type and destroys every icon it made the last time. Then, row by row, it shows a portrait and
 * one reward icon for each equipped piece and rune. Every icon it makes goes into a single list,
 * so the next SetData call clears them all.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The equipment of a saved team: one row per member, the hero's portrait beside the equipment
/// and runes the preset puts on it. The team is the preset selected in its manager (normal or
/// world boss presets).
/// </summary>
public class EquipmentViewPopup : WindowGUI
{
	[SerializeField]
	private Transform[] uiMemberPortraitParents;
	[SerializeField]
	private UITable[] uiMemberEquipTables;
	[SerializeField]
	private GameObject uiCloseButton;

	private readonly List<GameObject> icons = new List<GameObject>();

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton).onClick += OnCloseButton;
	}

	public void SetData(EquipmentViewPopupDataType dataType)
	{
		List<InventoryCreatureData> members;
		switch (dataType)
		{
			case EquipmentViewPopupDataType.Preset:
				members = PresetTeamManager.instance.GetAllCreatureDatas(PresetTeamManager.instance.selectedPresetIndex);
				break;
			case EquipmentViewPopupDataType.WorldBossPreset:
				members = WorldBossPresetTeamManager.instance.GetAllCreatureDatas(WorldBossPresetTeamManager.instance.selectedPresetIndex);
				break;
			default:
				// Any other data type leaves the list empty, which hides every row.
				members = new List<InventoryCreatureData>();
				break;
		}

		for (int i = 0; i < icons.Count; i++)
			Destroy(icons[i]);
		icons.Clear();

		WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		// The rows follow the tables array, and the portrait parents array is indexed by the same
		// row, so it needs at least as many entries. With four rows and three members, row 3 is
		// hidden, and a fifth member would not be shown at all.
		for (int row = 0; row < uiMemberEquipTables.Length; row++)
		{
			bool isShow = row < members.Count;
			uiMemberPortraitParents[row].gameObject.SetActive(isShow);
			uiMemberEquipTables[row].gameObject.SetActive(isShow);
			if (!isShow)
				continue;

			InventoryCreatureData member = members[row];
			PortraitIconAsPlayer portrait = Instantiate(widgets.playerIconPrefab) as PortraitIconAsPlayer;
			UtilFunc.SetTransform(portrait.gameObject, uiMemberPortraitParents[row], widgets.playerIconPrefab.transform);
			portrait.UpdateDisplay(member);
			icons.Add(portrait.gameObject);

			foreach (InventoryEquipmentData equip in member.GetAllEquipment())
			{
				// Empty (null) slots are skipped, so a row holds only the pieces that are present.
				if (equip != null)
					CreateRewardIcon(widgets, uiMemberEquipTables[row]).ShowIconAsEquipment(equip.dataId, false, equip.instanceId);
			}
			foreach (InventoryRuneData rune in member.GetAllRune())
			{
				if (rune != null)
					CreateRewardIcon(widgets, uiMemberEquipTables[row]).ShowIconAsRune(rune.dataId, false, rune.instanceId);
			}
			// Called after all of the row's icons are added, so the table lays them out.
			uiMemberEquipTables[row].Reposition();
		}
	}

	private RewardIcon CreateRewardIcon(WidgetGUIPrefabs widgets, UITable table)
	{
		RewardIcon icon = Instantiate(widgets.rewardIconPrefab) as RewardIcon;
		UtilFunc.SetTransform(icon.gameObject, table.transform, widgets.rewardIconPrefab.transform);
		// Recorded with the portraits so that the next SetData call destroys it.
		icons.Add(icon.gameObject);
		return icon;
	}

	private void OnCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
