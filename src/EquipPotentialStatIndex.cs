/// <summary>
/// Potential slots of an equipment (0 to 3, as many as InventoryEquipmentData.potentials holds);
/// max is their count.
/// </summary>
public enum EquipPotentialStatIndex
{
	max = 4,
}
