/// <summary>
/// Column numbers of the package group control table.
/// </summary>
public enum PackageGroupControlValueType
{
	Package_Group_Id,
	Package_Group_Icon,
	Group_Title,
}
