/// <summary>
/// Column numbers of the costume table used in lookups.
/// </summary>
public enum CostumeValueType
{
	Table_ID,
}
