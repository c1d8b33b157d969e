public class GoodsCollectionManager
{
	public static GoodsCollectionManager instance;
}
