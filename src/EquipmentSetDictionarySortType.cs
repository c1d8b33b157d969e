/// <summary>
/// Set dictionary sort orders: HighGrade 0, LowGrade 1, LowName 2, Time 3.
/// </summary>
public enum EquipmentSetDictionarySortType
{
	HighGrade,
	LowGrade,
	LowName,
	Time
}
