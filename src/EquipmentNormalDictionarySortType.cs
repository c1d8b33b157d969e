/// <summary>
/// Normal dictionary sort keys, with Kind at 0, Quality at 1 and Grade at 2.
/// </summary>
public enum EquipmentNormalDictionarySortType
{
	Kind,
	Quality,
	Grade
}
