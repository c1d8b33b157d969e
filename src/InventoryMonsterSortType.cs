/// <summary>
/// Monster sort keys, numbered None 0 through Utilization 5.
/// </summary>
public enum InventoryMonsterSortType
{
	None,
	Level,
	Name,
	Time,
	JobType,
	Utilization
}
