/// <summary>
/// The contents shops (honour, event coin, guild, world boss … shops whose prices are paid in
/// their own goods): which shop and tab opens next, and whether the player can buy a product.
/// </summary>
public class ContentsShopManager
{
	private static readonly ContentsShopManager _instance = new ContentsShopManager();
	public static ContentsShopManager instance
	{
		get { return _instance; }
	}

	/// <summary>The contents shop, tab and sub tab (-1: the first) the next opened contents shop shows.</summary>
	public ShopContentMenuType openMenuType = ShopContentMenuType.None;
	public int openTab = -1;
	public int openSubTab = -1;

	private ContentsShopManager()
	{
	}

	public void SetOpenUITab(ShopContentMenuType menuType, int tab, int subTab)
	{
		openMenuType = menuType;
		openTab = tab;
		openSubTab = subTab;
	}

	/// <summary>
	/// Whether count of the product can be bought: its purchases of the period not used up and its
	/// price (event coins when the price code is the running event coin, else items of that id) in
	/// hand. When not, and isShowAlarm, the player is told why.
	/// </summary>
	public bool IsEnablePurchase(ShopContentsData shopContentsData, int count, bool isShowAlarm)
	{
		if ((LimitCountPeriodType)shopContentsData.purchaselimittype != LimitCountPeriodType.None
			&& LimitCountManager.instance.GetLimitCount(LimitCountType.ShopPurchaseCount, shopContentsData.shopId) + count > shopContentsData.purchasecountperlimit)
		{
			if (isShowAlarm)
			{
				ShopPopupMessage message = (LimitCountPeriodType)shopContentsData.purchaselimittype == LimitCountPeriodType.Daily
					? ShopPopupMessage.DailyPurchasedItem : ShopPopupMessage.MonthlyPurchasedItem;
				AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(message));
			}
			return false;
		}

		LordUser lordUser = LordUserManager.instance.lordUser;
		bool isEventCoin = shopContentsData.purchaseType == lordUser.eventCoinCode;
		int owned = isEventCoin ? lordUser.eventCoin : InventoryItemManager.instance.ItemStackCount(shopContentsData.purchaseType);
		if (owned < shopContentsData.purchaseNum * count)
		{
			if (isShowAlarm)
			{
				AlarmManager.instance.AlarmClientMessage(isEventCoin ? ErrorCodes.ERROR_NOT_ENOUGH_ECOIN_COUNT : ErrorCodes.ERROR_NOT_ENOUGH_ITEM_COUNT);
			}
			return false;
		}
		return true;
	}
}
