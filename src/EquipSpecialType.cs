/// <summary>
/// Two special types, where Normal is 0 and Special is 1.
/// </summary>
public enum EquipSpecialType
{
	Normal,
	Special
}
