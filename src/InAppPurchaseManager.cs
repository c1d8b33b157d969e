/// <summary>
/// The store side of a cash purchase: whether a store transaction is open (input waits for it)
/// and the order it is for. Paying goes through the sign-in service's bridge, which answers
/// whether the order was paid; once the server has given what was bought, the purchase is
/// consumed and the transaction closes.
/// </summary>
public class InAppPurchaseManager
{
	private static readonly InAppPurchaseManager _instance = new InAppPurchaseManager();
	public static InAppPurchaseManager instance
	{
		get { return _instance; }
	}

	private bool _IABTransaction;
	public bool IABTransaction
	{
		get { return _IABTransaction; }
	}

	private long _orderNumber;
	/// <summary>The order the server opened for the purchase now under way.</summary>
	public long orderNumber
	{
		get { return _orderNumber; }
		set { _orderNumber = value; }
	}

	private InAppPurchaseManager()
	{
	}

	/// <summary>
	/// The server allows the purchase of the shop code: the transaction opens and the order goes to
	/// the store's checkout through the sign-in service's bridge; the order is kept so it can be
	/// asked for again. The bridge answers whether it was paid.
	/// </summary>
	public void Purchase(string shopCode)
	{
		_IABTransaction = true;
		NetworkManager.saveShopCode = shopCode;
		NetworkManager.saveOrderNumber = _orderNumber.ToString();
		NetworkManager.instance.OnTryPurchase(shopCode, NetworkManager.saveOrderNumber, NetworkDefine.urlShopServer);
	}

	/// <summary>
	/// The transaction closes: the server has given out what the shop code sold (isSuccess), or the
	/// store answered that the order was not paid.
	/// </summary>
	public void Consume(string shopCode, bool isSuccess)
	{
		_orderNumber = 0;
		_IABTransaction = false;
	}

	/// <summary>
	/// Asks the server again for the order last sent to the bridge, in case it was paid but not
	/// given out; with no order kept there is nothing to restore.
	/// </summary>
	public void RestorationConsume(RestorationPurchaseType type)
	{
		if (string.IsNullOrEmpty(NetworkManager.saveShopCode))
		{
			return;
		}
		NetworkManager.instance.ShopGetBuyCash(NetworkManager.saveShopCode, NetworkManager.saveOrderNumber);
	}
}
