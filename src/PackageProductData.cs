/// <summary>
/// One product of a package group as the package shop lists it: the shop row it sells.
/// </summary>
public class PackageProductData
{
	public ShopData packageShopData;
}
