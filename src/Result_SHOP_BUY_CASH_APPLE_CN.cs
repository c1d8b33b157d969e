public class Result_SHOP_BUY_CASH_APPLE_CN: Result_SHOP_BUY
{
	/// <summary>
	/// Defaults to 0. It is the only field added to Result_SHOP_BUY.
	/// </summary>
	public int remain_count; // 제한되어 있는 상품들 중에 구매후 남은 갯수
}
