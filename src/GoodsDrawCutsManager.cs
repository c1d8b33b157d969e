public class GoodsDrawCutsManager
{
	public static GoodsDrawCutsManager instance;
}
