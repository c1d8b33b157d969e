/// <summary>
/// One creature as an inventory list shows it: its table data and, when the player owns it, the
/// owned creature (null otherwise). The InventoryCreatureShowDataSort comparers order these.
/// </summary>
public class InventoryCreatureShowData
{
	public CreatureData creatureData;
	public InventoryCreatureData invenCreatureData;
}
