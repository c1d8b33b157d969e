/// <summary>
/// Dictionary tabs, with Normal at 0, Platinum at 1 and Set at 2.
/// </summary>
public enum EquipDictionaryTabType
{
	Normal,
	Platinum,
	Set
}
