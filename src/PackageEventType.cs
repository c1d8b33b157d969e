/// <summary>
/// Package events that a shop suggestion row can point to by its suggestion item id.
/// </summary>
public enum PackageEventType
{
	StarterPackage,
	Levelup,
}
