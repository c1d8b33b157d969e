using System;
using System.Collections.Generic;

/// <summary>
/// The player's side of the shop: the shop tables the server hands over (with their version
/// index and the server time they were given at), the timed sales, the products bought before
/// (first-purchase bonuses), the payment tiers, the last package popup checks the server keeps,
/// and the money checks and purchase prompts the windows use before they buy.
/// </summary>
public class ShopManager
{
	private static readonly ShopManager _instance = new ShopManager();
	public static ShopManager instance
	{
		get { return _instance; }
	}

	/// <summary>The shop list table the next opened shop shows (-1: the shop's own first tab).</summary>
	public int ShopListTableID = -1;

	/// <summary>Version index of the shop tables the client holds, as the last shop list reply gave it.</summary>
	public int shopTimeIdx;

	/// <summary>The server's local time when the shop tables or sales were last taken.</summary>
	public DateTime openShopLocalTime;

	public int monthTier;
	public int totalTier;

	/// <summary>Price and currency icon of the product the last IsEnablePurchasePrice checked.</summary>
	public string temporyPriceText = string.Empty;
	public string temporyItemSprietName = string.Empty;

	/// <summary>Quantity and total price chosen in the stamina potion count box.</summary>
	public int PotionCount { get; private set; }
	public int JewelCount { get; private set; }
	private int _potionUnitPrice;

	private readonly HashSet<int> _firstPurchases = new HashSet<int>();
	private readonly List<ShopEventInfo> _shopEvents = new List<ShopEventInfo>();
	private readonly Dictionary<int, ShopPopupInfo> _packagePopupInfos = new Dictionary<int, ShopPopupInfo>();

	private ShopManager()
	{
	}

	#region Shop tables

	/// <summary>
	/// Takes the new shop tables of a shop list reply into the table managers, and its timed sales.
	/// </summary>
	public void UpdateShopTables(Result_GET_SHOP_LIST result)
	{
		openShopLocalTime = result.local_time;

		ShopDataManager.instance.SetShopData(result.shop_list);
		ShopContentsDataManager.instance.SetShopContentsData(result.shop_contents_list);
		PackageDataManager.instance.SetPackageData(result.shop_package_list);
		PackageEventControlManager.instance.SetPackageEventControlData(result.shop_package_control);
		PackagePopUpTableManager.instance.SetPackagePopupData(result.shop_package_popup);
		ShopSuggestionTableManager.instance.SetShopSuggestionTable(result.shop_suggestion);
		ShopListTableManager.instance.SetShopListTable(result.shop_sl_list);

		if (result.shop_sell_time != null)
		{
			_shopEvents.Clear();
			foreach (ShopSellTime sellTime in result.shop_sell_time)
			{
				ShopEventInfo eventInfo = new ShopEventInfo();
				eventInfo.UpdateShopEventInfo(sellTime);
				_shopEvents.Add(eventInfo);
			}
		}
	}

	/// <summary>
	/// The windows a shop opens over, the one its close goes back to first: a shop (a product the
	/// lord couldn't pay), the menus with a shortage box or a shop button, then the main lobby.
	/// </summary>
	private static readonly WindowType[] windowsUnderShop = { WindowType.NormalShop, WindowType.GachaShop, WindowType.IntegratedShop,
		WindowType.WorldBossLobby, WindowType.LordMenu, WindowType.EquipmentMenu, WindowType.HeroInfo, WindowType.SoulGearGUI, WindowType.MainLobby };

	/// <summary>The windows that stay beside a shop: its top bar, the lobby's backdrop and the scene's widgets.</summary>
	private static readonly WindowType[] windowsBesideShop = { WindowType.ShopTopMenu, WindowType.Blind, WindowType.WidgetGUIPrefabs };

	/// <summary>
	/// The shop list answer opens the shop its request was sent for (ShopSuggestionTableManager's
	/// ShopType) with the shop's top bar: a package popup, the event coin, normal, integrated or
	/// gacha shop. No shop type (the login's request): nothing opens. The shop opens in the place of
	/// the window the player is in (the first of windowsUnderShop open; those open close), which the
	/// top bar keeps for the shop's close (the hero detail when isNeedBackHeroDetail): as the shop to
	/// go back to under the bar when the bar is over a shop already, else as the window to go back
	/// to (the openers that close their window before record it themselves). The other windows open
	/// (a dungeon's detail over its list and map, the PvP window, a popup over the world boss lobby)
	/// are switched off under the shop, as a direction does, and kept in the bar for its close.
	/// </summary>
	public void OpenShopOfType()
	{
		WindowType windowType;
		switch (ShopSuggestionTableManager.instance.ShopType)
		{
		case ShopType.PackageShop:
		case ShopType.SpecialPackageShop:
			PackageShopManager.instance.ShowPopup(PackagePopUpTableManager.instance.PackagePopUpTableID, null);
			return;
		case ShopType.EventShop: windowType = WindowType.EventCoinShop; break;
		case ShopType.NormalShop: windowType = WindowType.NormalShop; break;
		case ShopType.IntegratedShop: windowType = WindowType.IntegratedShop; break;
		case ShopType.GachaShop: windowType = WindowType.GachaShop; break;
		default: return;
		}

		GUIManager guiManager = GUIManager.instance;
		ShopTopInfoGUI shopTopMenu = guiManager.GetWindow(WindowType.ShopTopMenu) as ShopTopInfoGUI;
		WindowType beforeWindow = WindowType.UNKNOWN;
		foreach (WindowType window in windowsUnderShop)
		{
			if (window == windowType || !guiManager.IsOpen(window))
				continue;
			guiManager.CloseWindow(window);
			if (beforeWindow == WindowType.UNKNOWN)
				beforeWindow = window;
		}
		foreach (WindowType window in Enum.GetValues(typeof(WindowType)))
		{
			if (window == windowType || Array.IndexOf(windowsBesideShop, window) >= 0 || !guiManager.IsOpen(window))
				continue;
			WindowGUI windowOff = guiManager.GetWindow(window);
			windowOff.gameObject.SetActive(false);
			shopTopMenu.windowsOffUnderShop.Add(windowOff);
		}
		// The soul gear's "go now" goes back to the hero detail it was opened over.
		if (guiManager.isNeedBackHeroDetail)
		{
			guiManager.isNeedBackHeroDetail = false;
			beforeWindow = WindowType.HeroInfo;
		}
		if (beforeWindow != WindowType.UNKNOWN && shopTopMenu.isOpened)
			shopTopMenu.previousShopType = beforeWindow;
		else if (beforeWindow != WindowType.UNKNOWN)
			shopTopMenu.previousOpenWindowType = beforeWindow;

		shopTopMenu.OpenWindow();
		guiManager.OpenWindow(windowType);
	}

	/// <summary>
	/// The shop is open to the player: its sales are judged from now on by the server's clock, and
	/// the sales that have ended are dropped.
	/// </summary>
	public void ProcessEventOpen()
	{
		openShopLocalTime = UtilFunc.getServetDatime();
		long now = openShopLocalTime.Ticks;
		_shopEvents.RemoveAll(eventInfo => eventInfo.endTimeTicks < now);
	}

	/// <summary>The sale of this kind with this event number, or null.</summary>
	public ShopEventInfo GetEventInfoByEventID(int eventID, ShopSellEventType sellEventType)
	{
		return _shopEvents.Find(eventInfo => eventInfo.eventNumber == eventID && eventInfo.shopSellEventType == sellEventType);
	}

	/// <summary>The shop sale running for this product of a package, or null.</summary>
	public ShopEventInfo GetPackageEventInfo(int shopID)
	{
		return _shopEvents.Find(eventInfo => eventInfo.shopID == shopID && eventInfo.shopSellEventType == ShopSellEventType.Shop);
	}

	/// <summary>
	/// The payment events of the login reply: whether the first payment is already made, and the
	/// jewels paid so far in the running accumulated-payment event.
	/// </summary>
	public void SetShopEvent(bool isFirstEvent, LordShopEvent lordShopEvent)
	{
		EventManager.instance.UpdatePaymentEvent(PaymentEventType.FirstPayment, 101, isFirstEvent ? 1 : 0);

		if (lordShopEvent != null && Global.IsValidValue(lordShopEvent.event_no))
		{
			EventManager.instance.UpdatePaymentEvent(PaymentEventType.Accumlate, lordShopEvent.event_no, lordShopEvent.cash_jewel);
		}
	}

	/// <summary>The currency the store prices are in.</summary>
	public string GetCurrencyCode()
	{
		return "CNY";
	}

	#endregion

	#region Purchases

	public bool IsHaveFirstPurchase(int shopID)
	{
		return _firstPurchases.Contains(shopID);
	}

	public void AddFirstPurchase(int shopID)
	{
		_firstPurchases.Add(shopID);
	}

	/// <summary>
	/// Drops the products bought before (the lord's, at logout).
	/// </summary>
	public void ClearFirstPurchases()
	{
		_firstPurchases.Clear();
	}

	/// <summary>
	/// A free draw is waiting: a draw product with no price whose purchases of the period are not
	/// used up.
	/// </summary>
	public bool IsEnableFreeGacha()
	{
		foreach (ShopData shopData in ShopDataManager.instance.data)
		{
			if (shopData.category != (int)ShopCategory.RandomPickItem && shopData.category != (int)ShopCategory.RedPickItem
				&& shopData.category != (int)ShopCategory.GachaRune)
			{
				continue;
			}
			if (shopData.cashPrice > 0 || shopData.gamecashPrice > 0 || shopData.goldPrice > 0 || shopData.friendPrice > 0
				|| shopData.coinPrice > 0 || shopData.itemPrice > 0)
			{
				continue;
			}
			if (shopData.purchasecountperlimit > 0
				&& LimitCountManager.instance.GetLimitCount(LimitCountType.ShopPurchaseCount, shopData.shopId) >= shopData.purchasecountperlimit)
			{
				continue;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Whether the player can pay the product's price (jewels, gold or friendship points); the price
	/// and its currency icon are kept for the purchase prompt. When the player can't, the shop
	/// guidance is offered, and onMoveToShop runs before the shop opens.
	/// </summary>
	public bool IsEnablePurchasePrice(ShopData shopData, Action onMoveToShop = null)
	{
		CostType costType;
		RewardType moneyType;
		int price;
		if (shopData.gamecashPrice > 0)
		{
			costType = CostType.Cash;
			moneyType = RewardType.RedRuby;
			price = shopData.gamecashPrice;
		}
		else if (shopData.goldPrice > 0)
		{
			costType = CostType.Gold;
			moneyType = RewardType.Gold;
			price = shopData.goldPrice;
		}
		else
		{
			costType = CostType.FriendPoint;
			moneyType = RewardType.FriendshipPoint;
			price = shopData.friendPrice;
		}

		temporyPriceText = price.ToString();
		temporyItemSprietName = SpriteManager.GetShopMoneyIconName(moneyType);
		return CheckCostAndGuidance(costType, price, ShopPopupMessage.None, onMoveToShop);
	}

	/// <summary>
	/// Whether the player has cost of this currency; if not, a box offers to go to the shop
	/// (message None: the currency's own question).
	/// </summary>
	public bool CheckCostAndGuidanceShop(CostType costType, int cost, ShopPopupMessage message = ShopPopupMessage.None)
	{
		return CheckCostAndGuidance(costType, cost, message, null);
	}

	private bool CheckCostAndGuidance(CostType costType, int cost, ShopPopupMessage message, Action onMoveToShop)
	{
		if (GetOwnedAmount(costType) >= cost)
		{
			return true;
		}

		if (costType == CostType.FriendPoint)
		{
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(ShopPopupMessage.NotEnoughFriendPoint));
			return false;
		}

		if (message == ShopPopupMessage.None)
		{
			message = costType == CostType.Cash ? ShopPopupMessage.DoYouBuyCash
				: costType == CostType.Gold ? ShopPopupMessage.DoYouBuyGold
				: ShopPopupMessage.DoYouBuyManastone;
		}

		MessageBoxData messageBoxData = new MessageBoxData();
		messageBoxData.SetMessageBoxData(StringTableManager.GetString(message), delegate(MessageBoxResult result)
		{
			if (result.resultType != MessageBoxResultType.OK)
			{
				return;
			}
			if (onMoveToShop != null)
			{
				onMoveToShop();
			}
			ShopSuggestionTableManager.instance.ShopType = ShopType.IntegratedShop;
			NetworkManager.instance.SendShopDataList();
		}, MessageBoxShowType.OK_CANCEL);
		MessageBoxManager.instance.RequestOpen(ref messageBoxData);
		return false;
	}

	private static int GetOwnedAmount(CostType costType)
	{
		LordUser lordUser = LordUserManager.instance.lordUser;
		switch (costType)
		{
			case CostType.Gold: return lordUser.gold;
			case CostType.ManaStone: return lordUser.manaStone;
			case CostType.Cash: return lordUser.cash;
			case CostType.FriendPoint: return lordUser.friendShipPoint;
		}
		return 0;
	}

	/// <summary>
	/// Opens the purchase box of the given kind: the count box for the product shopId, the plain
	/// completion box, or (any other kind) the box with the price beside its currency icon.
	/// </summary>
	public void OpenShopMessageBox(OpenMessageBoxType openType, MessageBoxData.DelegateResultHanlder resultHandler, string message,
		string priceText, string subPriceText, string iconName, int shopId = 0, string title = "",
		MessageBoxShowType buttonType = MessageBoxShowType.OK_CANCEL, string okText = null, string cancelText = null,
		string warningMessage = null, string checkBoxText = null)
	{
		MessageBoxData data;
		WindowType windowType;
		if (openType == OpenMessageBoxType.CountPopupGUI)
		{
			MessageBoxIconDataCount countData = new MessageBoxIconDataCount();
			countData.SetMessageBoxData(shopId, RewardType.RedRuby, resultHandler);
			data = countData;
			windowType = WindowType.MessageBoxGUICount;
		}
		else if (openType == OpenMessageBoxType.CompletedPopupGUI)
		{
			data = new MessageBoxData();
			data.SetMessageBoxData(message, resultHandler, buttonType, okText, cancelText);
			windowType = WindowType.MessageBoxGUIComplete;
		}
		else
		{
			MessageBoxIconData iconData = new MessageBoxIconData();
			iconData.SetMessageBoxData(title, message, priceText, subPriceText, iconName, resultHandler);
			iconData.messageBoxButtonType = buttonType;
			data = iconData;
			windowType = WindowType.MessageBoxGUIIcon;
		}
		data.OKButtonText = okText;
		data.cancelButtonText = cancelText;
		data.warningMessage = warningMessage;
		data.checkBoxText = checkBoxText;

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, windowType);
		WindowGUI window = GUIManager.instance.GetWindow(windowType);
		if (window is MessageBoxGUICount)
		{
			((MessageBoxGUICount)window).Show((MessageBoxIconDataCount)data);
		}
		else if (window is MessageBoxGUIIcon)
		{
			((MessageBoxGUIIcon)window).Show((MessageBoxIconData)data);
		}
		else if (window is MessageBoxGUIComplete)
		{
			((MessageBoxGUIComplete)window).Show(data);
		}
	}

	/// <summary>The count box starts: quantity, total and unit price of the potion.</summary>
	public void SetPotionCountData(int potionCount, int jewelCount, int unitPrice)
	{
		PotionCount = potionCount;
		JewelCount = jewelCount;
		_potionUnitPrice = unitPrice;
	}

	/// <summary>The count box's quantity changed: the total follows it.</summary>
	public void ChangeCountPotion(int potionCount)
	{
		PotionCount = potionCount;
		JewelCount = potionCount * _potionUnitPrice;
	}

	#endregion

	#region Inventory expansion

	/// <summary>Whether the equipment inventory has room (a full one may offer to expand).</summary>
	public bool IsCanPurchaseEquipment(bool isAskExpand)
	{
		if (InventoryEquipmentManager.instance.canReceive)
		{
			return true;
		}
		if (isAskExpand)
		{
			ProcessAskExpandEquipmentInven();
		}
		return false;
	}

	/// <summary>Whether the monster inventory has room.</summary>
	public bool IsCanPurchaseMonster()
	{
		return InventoryMonsterManager.instance.canReceive;
	}

	public void ProcessAskExpandEquipmentInven()
	{
		AskExpandInven(ShopItemCategory.EquipmentSlot, ShopPopupMessage.ExtendEquipInventory);
	}

	public void ProcessAskExpandMonsterInven()
	{
		AskExpandInven(ShopItemCategory.MonsterSlot, ShopPopupMessage.ExtendMonInventory);
	}

	public void ProcessAskExpandRuneInven()
	{
		AskExpandInven(ShopItemCategory.RuneSlot, ShopPopupMessage.ExtendRuneInventory);
	}

	/// <summary>
	/// The inventory is full: a box offers the shop's slot expansion of that inventory for jewels,
	/// and OK buys it when the jewels are there.
	/// </summary>
	private void AskExpandInven(ShopItemCategory slotCategory, ShopPopupMessage message)
	{
		ShopData expandData = Array.Find(ShopDataManager.instance.data, shopData =>
			shopData.itemCategory == (byte)slotCategory && shopData.tap != (byte)ShopDataTabMenu.EquipUnSet);
		if (expandData == null)
		{
			return;
		}

		OpenShopMessageBox(OpenMessageBoxType.NormalPopupGUI, delegate(MessageBoxResult result)
		{
			if (result.resultType == MessageBoxResultType.OK
				&& CheckCostAndGuidanceShop(CostType.Cash, expandData.gamecashPrice))
			{
				NetworkManager.instance.SendShopBuy(expandData.shopId.ToString("X"), 1);
			}
		}, string.Format(StringTableManager.GetString(message), expandData.count), expandData.gamecashPrice.ToString(), string.Empty,
			SpriteManager.GetShopMoneyIconName(RewardType.RedRuby));
	}

	#endregion

	#region Package popups

	/// <summary>The server's record of the package popups last checked, at login.</summary>
	public void SetPackagePopupInfo(List<ShopPopupInfo> popupInfos)
	{
		_packagePopupInfos.Clear();
		if (popupInfos == null)
		{
			return;
		}
		foreach (ShopPopupInfo popupInfo in popupInfos)
		{
			_packagePopupInfos[popupInfo.popup_code] = popupInfo;
		}
	}

	/// <summary>The server's record of one package popup after it was shown.</summary>
	public void UpdatePackagePopupInfo(ShopPopupInfo popupInfo)
	{
		if (popupInfo != null)
		{
			_packagePopupInfos[popupInfo.popup_code] = popupInfo;
		}
	}

	/// <summary>The server's record of this package popup, or null when it was never shown.</summary>
	public ShopPopupInfo GetPackagePopupInfo(int popupId)
	{
		ShopPopupInfo popupInfo;
		return _packagePopupInfos.TryGetValue(popupId, out popupInfo) ? popupInfo : null;
	}

	#endregion
}
