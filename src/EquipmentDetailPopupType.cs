/// <summary>
/// None is last at 5.
/// </summary>
public enum EquipmentDetailPopupType
{
	EquipmentInfo,
	EquipmentSet_Inventory,
	EquipmentSet_Hero,
	EquipmentCompose_Ingredient,
	EquipmentCompose_Base,
	None
}
