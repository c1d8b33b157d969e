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
	public long orderNumber
	{
		get { return _orderNumber; }
		set { _orderNumber = value; }
	}

	private InAppPurchaseManager()
	{
	}

	/// <summary>The server has given out what the shop code sold: the transaction closes.</summary>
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
