/// <summary>
/// Purchase result that reuses the Result_SHOP_BUY fields without adding any.
/// </summary>
public class Result_GET_BUY_CASH_AND_CN: Result_SHOP_BUY
{

}
