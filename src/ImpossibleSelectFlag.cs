/// <summary>
/// Why a portrait icon cannot be selected as an ingredient.
/// </summary>
public enum ImpossibleSelectFlag
{
	EquipUpgradeIngredient,
	EquipSmeltIngredient,
}
