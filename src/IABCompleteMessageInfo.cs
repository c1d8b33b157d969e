/// <summary>
/// Pairs a shop ID with a Result_SHOP_BUY value; Clear puts both back to their starting values, -1
/// and null.
/// </summary>
public class IABCompleteMessageInfo
{
	public int _shopID = -1;

	private Result_SHOP_BUY _shopBuyResult;

	public int shopID
	{
		get
		{
			return _shopID;
		}
		set
		{
			_shopID = value;
		}
	}

	public Result_SHOP_BUY shopBuyResult
	{
		get
		{
			return _shopBuyResult;
		}
		set
		{
			_shopBuyResult = value;
		}
	}

	public void Clear()
	{
		_shopID = -1;
		_shopBuyResult = null;
	}
}
