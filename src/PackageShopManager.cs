public class PackageShopManager
{
	public static PackageShopManager instance;
}
