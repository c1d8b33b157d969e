/// <summary>
/// None is last at 6. EquipmentLevelUp_BaseRune shows a rune as the base of a level-up, with every
/// button off.
/// </summary>
public enum EquipmentDetailPopupType
{
	EquipmentInfo,
	EquipmentSet_Inventory,
	EquipmentSet_Hero,
	EquipmentCompose_Ingredient,
	EquipmentCompose_Base,
	EquipmentLevelUp_BaseRune,
	None
}
