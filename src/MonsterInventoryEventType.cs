/// <summary>
/// Creature inventory events sent through EventGenerator.
/// </summary>
public enum MonsterInventoryEventType
{
	CreatureRebirth,
	InventoryExtend,
}
