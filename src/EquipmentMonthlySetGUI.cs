using UnityEngine;

/// <summary>
/// The equipment set that alchemy of a grade gives in set mode this month: the set's name, its
/// two- and three-piece bonuses and its weapon, shield and accessory (set pieces are legendary).
/// </summary>
public class EquipmentMonthlySetGUI : WindowGUI
{
	/// <summary>
	/// The set's pieces in icon order, left to right.
	/// </summary>
	private static readonly EquipCategory[] setCategories = { EquipCategory.Weapon, EquipCategory.Shield, EquipCategory.Accessory };

	[SerializeField]
	private UILabel uiTitleLabel;
	[SerializeField]
	private UILabel uiExplainLabel;
	[SerializeField]
	private UILabel uiSetNameLabel;
	[SerializeField]
	private UILabel[] uiSetBonusLabels;
	[SerializeField]
	private Transform[] uiEquipIconParents;
	[SerializeField]
	private GameObject uiCloseButton;

	private PortraitIconAsEquip[] equipIcons;

	protected override void Awake()
	{
		uiTitleLabel.text = StringTableManager.GetString(UIText.EquipMonthlyTitle);
		uiExplainLabel.text = StringTableManager.GetString(UIText.EquipMonthlyExplain);

		WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		equipIcons = new PortraitIconAsEquip[uiEquipIconParents.Length];
		for (int i = 0; i < equipIcons.Length; i++)
		{
			equipIcons[i] = Instantiate(widgets.equipIconPrefab) as PortraitIconAsEquip;
			UtilFunc.SetTransform(equipIcons[i].gameObject, uiEquipIconParents[i], widgets.equipIconPrefab.transform);
		}
		UIEventListener.Get(uiCloseButton).onClick += OnCloseButton;
	}

	/// <summary>
	/// The set of the alchemy row of the grade (its reward set names the set group).
	/// </summary>
	public void SetMonthlySetInfo(int grade)
	{
		AlchemyTable alchemy = AlchemyTableManager.GetDataWithValue((int)AlchemyTable.eCOLUMN.GRADE, grade);
		int setGroupID = alchemy == null ? Global.InvalidValue : alchemy.alchemyRewardSet;

		SetItemTable setItem = SetItemTableManager.instance.GetDataByIdAndCount(setGroupID, setCategories.Length);
		uiSetNameLabel.text = setItem == null ? string.Empty : setItem.setName;
		for (int i = 0; i < uiSetBonusLabels.Length; i++)
			uiSetBonusLabels[i].text = SetItemTableManager.instance.GetSetBonusString(setGroupID, i + 2, 0);

		for (int i = 0; i < equipIcons.Length && i < setCategories.Length; i++)
		{
			EquipTable equip = EquipTableManager.GetSetItem(setGroupID, setCategories[i], (int)EquipQuality.Legend);
			equipIcons[i].gameObject.SetActive(equip != null);
			if (equip != null)
			{
				equipIcons[i].UpdateDisplay(equip);
				equipIcons[i].VisibleEnchant(false);
			}
		}
	}

	private void OnCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
