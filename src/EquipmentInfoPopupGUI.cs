using UnityEngine;

/// <summary>
/// Popup with one piece of equipment: its icon, name, grade, base attack and hit points and, for
/// an owned piece, its enchant count. The equip buttons show only where the caller asks for them.
/// </summary>
public class EquipmentInfoPopupGUI : WindowGUI
{
	[SerializeField]
	private RewardIcon uiIcon;
	[SerializeField]
	private UILabel uiNameLabel;
	[SerializeField]
	private UILabel uiGradeLabel;
	[SerializeField]
	private UILabel uiAttackLabel;
	[SerializeField]
	private UILabel uiHpLabel;
	[SerializeField]
	private UILabel uiEnchantLabel;
	[SerializeField]
	private GameObject uiEquipButtons;
	[SerializeField]
	private UIButton uiCloseButton;

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButton;
	}

	public void UpdateDisplay(EquipTable equip, bool isShowEquipButtons)
	{
		uiIcon.ShowIconAsEquipment(equip.equipId, false);
		uiNameLabel.text = equip.equipName;
		uiGradeLabel.text = equip.equipGrade.ToString();
		uiAttackLabel.text = equip.baseAp.ToString();
		uiHpLabel.text = equip.baseHp.ToString();
		uiEnchantLabel.gameObject.SetActive(false);
		uiEquipButtons.SetActive(isShowEquipButtons);
		OpenWindow();
	}

	public void UpdateDisplay(InventoryEquipmentData equip, bool isShowEquipButtons)
	{
		UpdateDisplay(equip.data, isShowEquipButtons);
		uiIcon.ShowIconAsEquipment(equip.dataId, false, equip.instanceId);
		uiEnchantLabel.text = string.Format("+{0}", equip.enchantCount);
		uiEnchantLabel.gameObject.SetActive(equip.enchantCount > 0);
	}

	private void OnCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
