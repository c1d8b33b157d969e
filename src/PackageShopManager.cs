using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The package popups: which popup a screen shows on its own (the popup control table's rules
/// against the player and how often each popup was shown, kept in a file per server and lord),
/// the products of a package group, whether any is left to buy, and the opening of the package
/// shop on one popup's group.
/// </summary>
public class PackageShopManager
{
	/// <summary>How often a package popup has shown in its period, and when it last showed.</summary>
	public class PopupShowData
	{
		public int popupId;
		public int showCount;
		public DateTime lastShowTime;
	}

	private const string OLD_FILE_PATH_FORMAT = "{0}/{1}.PackagePopup.json";
	private const string FILE_PATH_FORMAT = "{0}/{1}.{2}.PackagePopup.json";

	private static readonly PackageShopManager _instance = new PackageShopManager();
	public static PackageShopManager instance
	{
		get { return _instance; }
	}

	private List<PopupShowData> _showDatas;

	/// <summary>Runs once when the package shop opened as a popup closes.</summary>
	private Action _onPopupClosed;

	private PackageShopManager()
	{
	}

	private static string GetSaveFilePath()
	{
		return string.Format(FILE_PATH_FORMAT, Global.defaultDataPath, NetworkDefine.urlGameServer.GetHashCode(), LordUserManager.instance.lordData.lordID);
	}

	/// <summary>
	/// Moves a show record saved in the old place (per lord only) to the place per server and lord;
	/// an old file beside a new one is dropped.
	/// </summary>
	public static void EnsureNewFileFormat()
	{
		string oldFilePath = string.Format(OLD_FILE_PATH_FORMAT, Global.defaultDataPath, LordUserManager.instance.lordData.lordID);
		if (!File.Exists(oldFilePath))
		{
			return;
		}

		string newFilePath = GetSaveFilePath();
		if (File.Exists(newFilePath))
		{
			File.Delete(oldFilePath);
		}
		else
		{
			File.Move(oldFilePath, newFilePath);
		}
		_instance._showDatas = null;
	}

	private List<PopupShowData> showDatas
	{
		get
		{
			if (_showDatas == null)
			{
				string path = GetSaveFilePath();
				_showDatas = File.Exists(path) ? UtilFunc.JsonDeserialize<List<PopupShowData>>(File.ReadAllText(path)) : null;
				if (_showDatas == null)
				{
					_showDatas = new List<PopupShowData>();
				}
			}
			return _showDatas;
		}
	}

	private void SaveShowDatas()
	{
		File.WriteAllText(GetSaveFilePath(), UtilFunc.JsonSerialize(showDatas));
	}

	/// <summary>
	/// The show record of the rule's popup, its count started over when the rule's period
	/// (showType: day, month or never) has turned since it last showed. A popup this device never
	/// showed takes the last check the server keeps.
	/// </summary>
	public PopupShowData GetPopupShowDataWithReset(PackageEventControl eventData)
	{
		PopupShowData showData = showDatas.Find(data => data.popupId == eventData.targetpopupId);
		if (showData == null)
		{
			showData = new PopupShowData();
			showData.popupId = eventData.targetpopupId;
			ShopPopupInfo popupInfo = ShopManager.instance.GetPackagePopupInfo(eventData.targetpopupId);
			if (popupInfo != null)
			{
				showData.showCount = 1;
				showData.lastShowTime = popupInfo.popup_date;
			}
			showDatas.Add(showData);
		}

		DateTime now = UtilFunc.getServetDatime();
		switch ((PackageShopPopupLimitType)eventData.showType)
		{
			case PackageShopPopupLimitType.DailyLimit:
				if (showData.lastShowTime.Date != now.Date)
				{
					showData.showCount = 0;
				}
				break;
			case PackageShopPopupLimitType.MonthlyLimit:
				if (showData.lastShowTime.Year != now.Year || showData.lastShowTime.Month != now.Month)
				{
					showData.showCount = 0;
				}
				break;
		}
		return showData;
	}

	/// <summary>
	/// Whether the rule lets its popup show now: not closed by the server, shown fewer times than
	/// allowed in the period, enough days since the last show, the reshow chance met, the lord's
	/// level and payment tiers in range, the day of the week (1 Monday … 7 Sunday) right, and a
	/// product of the popup left to buy.
	/// </summary>
	public bool IsPassedPackageShopCondition(PopupShowData popupShowData, PackageEventControl eventData)
	{
		ShopPopupInfo popupInfo = ShopManager.instance.GetPackagePopupInfo(eventData.targetpopupId);
		if (popupInfo != null && popupInfo.expired)
		{
			return false;
		}

		if (eventData.showNum > 0 && popupShowData.showCount >= eventData.showNum)
		{
			return false;
		}

		DateTime now = UtilFunc.getServetDatime();
		if (popupShowData.showCount > 0 && eventData.showDays > 0 && (now - popupShowData.lastShowTime).TotalDays < eventData.showDays)
		{
			return false;
		}

		if (eventData.showReshowrate > 0 && eventData.showReshowrate < 100 && UnityEngine.Random.Range(0, 100) >= eventData.showReshowrate)
		{
			return false;
		}

		int lordLevel = LordUserManager.instance.lordData.lordLevel;
		if (eventData.conditionLordLv_over > 0 && lordLevel < eventData.conditionLordLv_over)
		{
			return false;
		}
		if (eventData.conditionLordLv_below > 0 && lordLevel > eventData.conditionLordLv_below)
		{
			return false;
		}

		if (eventData.conditionTotalcash > 0 && ShopManager.instance.totalTier < eventData.conditionTotalcash)
		{
			return false;
		}
		if (eventData.conditionTotalcashMonth > 0 && ShopManager.instance.monthTier < eventData.conditionTotalcashMonth)
		{
			return false;
		}

		if (eventData.conditionDayofweek > 0 && eventData.conditionDayofweek % 7 != (int)now.DayOfWeek)
		{
			return false;
		}

		return CheckQuantityAvailable(eventData.targetpopupId, false);
	}

	/// <summary>
	/// Shows the first package popup whose rule for this screen passes, and records the show here
	/// and with the server; false when none shows. onClosed runs when that popup closes.
	/// </summary>
	public bool CheckAndShowPopup(PackageShopPopupSceneType sceneType, Action onClosed = null)
	{
		foreach (PackageEventControl eventData in PackageEventControlManager.instance.GetAllPackageEventControlBySceneType(sceneType))
		{
			PopupShowData showData = GetPopupShowDataWithReset(eventData);
			if (!IsPassedPackageShopCondition(showData, eventData))
			{
				continue;
			}

			showData.showCount++;
			showData.lastShowTime = UtilFunc.getServetDatime();
			SaveShowDatas();
			NetworkManager.instance.SendSetMyPackageShopPopupInfo(eventData.targetpopupId);

			ShowPopup(eventData.targetpopupId, onClosed);
			return true;
		}
		return false;
	}

	/// <summary>Lets the popup show again from its first time in the period.</summary>
	public void InitializePopupShowCount(int popupId)
	{
		PopupShowData showData = showDatas.Find(data => data.popupId == popupId);
		if (showData != null)
		{
			showData.showCount = 0;
			SaveShowDatas();
		}
	}

	/// <summary>
	/// Opens the package shop on the one popup's package group; onClosed runs when it closes. An
	/// unknown popup opens nothing.
	/// </summary>
	public void ShowPopup(int popupId, Action onClosed)
	{
		if (PackagePopUpTableManager.GetData(popupId) == null)
		{
			return;
		}

		_onPopupClosed = onClosed;
		PackagePopUpTableManager.instance.PackagePopUpTableID = popupId;
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.PackageShop);
		GUIManager.instance.OpenWindow(WindowType.PackageShop);
	}

	/// <summary>The package shop closed: a popup's close callback runs, and the shop shows all groups again.</summary>
	public void OnPackageShopClosed()
	{
		PackagePopUpTableManager.instance.PackagePopUpTableID = -1;
		Action onClosed = _onPopupClosed;
		_onPopupClosed = null;
		if (onClosed != null)
		{
			onClosed();
		}
	}

	/// <summary>Closes the package shop opened as a popup, without its close callback.</summary>
	public void CloseAllPopupedGUI()
	{
		_onPopupClosed = null;
		if (PackagePopUpTableManager.instance.PackagePopUpTableID != -1)
		{
			GUIManager.instance.CloseWindow(WindowType.PackageShop);
		}
	}

	/// <summary>The shop products of a package group, in display order.</summary>
	public List<PackageProductData> GeneratePackageProductDatas(int packageGroupId)
	{
		List<ShopData> shopDatas = new List<ShopData>(Array.FindAll(ShopDataManager.instance.data, shopData => shopData.packageGroupid == packageGroupId));
		shopDatas.Sort((a, b) => a.displayNum.CompareTo(b.displayNum));

		List<PackageProductData> productDatas = new List<PackageProductData>();
		foreach (ShopData shopData in shopDatas)
		{
			PackageProductData productData = new PackageProductData();
			productData.packageShopData = shopData;
			productDatas.Add(productData);
		}
		return productDatas;
	}

	/// <summary>
	/// Whether a product of the popup's package group is left to buy: the group's purchases under
	/// its limit and one product's under the product limit (0: no limit). When none is left and
	/// isShowAlarm, the player is told.
	/// </summary>
	public bool CheckQuantityAvailable(int popupId, bool isShowAlarm)
	{
		PackagePopUpTable popupTable = PackagePopUpTableManager.GetData(popupId);
		if (popupTable == null)
		{
			return false;
		}

		int groupCount = 0;
		bool isProductLeft = false;
		foreach (PackageProductData productData in GeneratePackageProductDatas(popupTable.packagegroupId))
		{
			int count = LimitCountManager.instance.GetLimitCount(LimitCountType.ShopPurchaseCount, productData.packageShopData.shopId);
			groupCount += count;
			if (popupTable.packageproductPurchaselimit == 0 || count < popupTable.packageproductPurchaselimit)
			{
				isProductLeft = true;
			}
		}

		bool isAvailable = isProductLeft && (popupTable.packagegroupPurchaselimit == 0 || groupCount < popupTable.packagegroupPurchaselimit);
		if (!isAvailable && isShowAlarm)
		{
			ShopPopupMessage message = (PackageShopPopupLimitType)popupTable.purchaselimitCheck == PackageShopPopupLimitType.MonthlyLimit
				? ShopPopupMessage.MonthlyPurchasedItem : ShopPopupMessage.DailyPurchasedItem;
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(message));
		}
		return isAvailable;
	}

	/// <summary>
	/// The shop suggestion of the special package now running (a package suggestion whose popup is
	/// of the special kind), or null.
	/// </summary>
	public ShopSuggestionTable GetShopSuggestionTablesOfSpecialPackage()
	{
		foreach (ShopSuggestionTable suggestion in ShopSuggestionTableManager.instance.data)
		{
			if (suggestion.suggestionItemType != 0 || !ShopSuggestionTableManager.instance.isEnableShopSuggestionTable(suggestion.suggestionId))
			{
				continue;
			}
			PackagePopUpTable popupTable = PackagePopUpTableManager.GetData((int)suggestion.suggestionItemId);
			if (popupTable != null && popupTable.popupType == (byte)PackageShopPopupType.NewSpecialPackage)
			{
				return suggestion;
			}
		}
		return null;
	}
}
