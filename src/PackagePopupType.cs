/// <summary>
/// Kinds of the package pop-up table's popupType column.
/// </summary>
public enum PackagePopupType
{
	Default,
	DefaultGoldRemote,
	GoldRemote,
}
