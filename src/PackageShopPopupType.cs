/// <summary>
/// Fifteen popup layouts with implicit values from Single = 0 to NewSpecialPackage = 14.
/// </summary>
public enum PackageShopPopupType
{
	Single,
	Triple,
	List,
	MDOnly,
	Quad,
	ADOnly,
	ForHero,
	NewDouble,
	NewTriple,
	NewQuad,
	ForHero2,
	ForHero3,
	ForLevelUp,
	NewPackageShop,
	NewSpecialPackage
}
