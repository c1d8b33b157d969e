public class ContentsShopManager
{
	public static ContentsShopManager instance;
}
