/*
 * Fills a popup from a list of equipment. The set name comes from the first piece's set group. A
 * pool of set icons grows to fit the list, and icons beyond it are hidden.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the equipment a set-equipment mail granted: the set's name and one set icon per piece.
/// </summary>
public class SelectEquipRewardPopupGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiSetNameLabel;
	[SerializeField]
	private UITable uiIconTable;
	[SerializeField]
	private GameObject uiOkButton;

	private readonly List<EquipIconSetElement> icons = new List<EquipIconSetElement>();

	protected override void Awake()
	{
		UIEventListener.Get(uiOkButton).onClick += OnOkButton;
	}

	public void SetGroupEquipIconBySetEquip(List<EquipTable> equips)
	{
		// An empty list gives an empty name; the lookup asks for the set entry with count 1.
		SetItemTable setItem = equips.Count > 0 ? SetItemTableManager.instance.GetDataByIdAndCount(equips[0].setgroupid, 1) : null;
		uiSetNameLabel.text = setItem == null ? string.Empty : setItem.setName;

		WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		// Creates only the icons the pool lacks. For example, 3 pooled icons and 5 pieces make 2
		// more; the pool never shrinks.
		for (int i = icons.Count; i < equips.Count; i++)
		{
			EquipIconSetElement prefab = widgets.equipIconSetElement;
			EquipIconSetElement icon = Instantiate(prefab) as EquipIconSetElement;
			UtilFunc.SetTransform(icon.gameObject, uiIconTable.transform, prefab.transform);
			icons.Add(icon);
		}

		for (int i = 0; i < icons.Count; i++)
		{
			// Pooled icons past the end of the list are hidden. For example, 5 pooled icons and 2
			// pieces hide indexes 2 to 4.
			bool isShow = i < equips.Count;
			icons[i].gameObject.SetActive(isShow);
			if (isShow)
				icons[i].UpdateDisplay(equips[i], Global.IsValidValue(equips[i].setgroupid));
		}
		uiIconTable.Reposition();
	}

	private void OnOkButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
