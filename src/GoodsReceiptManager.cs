public class GoodsReceiptManager
{
	public static GoodsReceiptManager instance;
}
