public class ShopManager
{
	public static ShopManager instance;
}
