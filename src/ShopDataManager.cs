using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the shop product rows as one shared asset loaded on first use, with the lookups of the
/// laboratory prices, the monthly deliveries and the unset prices.
/// </summary>
public class ShopDataManager : ScriptableObject
{
	private static ShopDataManager _instance;

	[SerializeField]
	private ShopData[] _data = new ShopData[0];

	public ShopData[] data
	{
		get { return _data; }
	}

	/// <summary>
	/// Replaces the rows with the server's shop table (codes given in hex, texts taken in the game's
	/// language); a null list keeps the rows as they are.
	/// </summary>
	public void SetShopData(List<ShopInfo> shopInfos)
	{
		if (shopInfos == null)
		{
			return;
		}

		int languageIndex = (int)GameConfig.instance.language;
		_data = new ShopData[shopInfos.Count];
		for (int i = 0; i < _data.Length; ++i)
		{
			ShopInfo info = shopInfos[i];
			ShopData record = new ShopData();
			record.shopId = DataFunc.ConvertHexU32(info.shop_code);
			record.category = info.category;
			record.count = info.count;
			record.countBonus = info.count_bonus;
			record.packageId = DataFunc.ConvertHexU32(info.package_code);
			record.packageGroupid = info.package_group;
			record.itemCategory = (byte)info.item_category;
			record.itemId = DataFunc.ConvertHexU32(info.item_code);
			record.firstBonus = info.first_bonus;
			record.equiptable = info.equip_table;
			record.equiptable2 = info.equip_table2;
			record.cashPrice = info.cash_price;
			record.cashPriceSale = info.cash_price_sale;
			record.gamecashPrice = info.gamecash_price;
			record.friendPrice = info.friend_price;
			record.coinPrice = info.coin_price;
			record.goldPrice = info.gold_price;
			record.itemCodePrice = DataFunc.ConvertHexU32(info.item_code_price);
			record.itemPrice = info.item_price;
			record.tap = (byte)info.tab;
			record.display = info.display_image;
			record.displayNum = (byte)info.display_order;
			record.sell = (byte)info.sell;
			record.sale = info.sale;
			record.frame = (byte)info.frame;
			record.iconTag = (byte)info.icon_tag;
			record.sellCountry = info.sell_country;
			record.purchaselimittype = (byte)info.limit_type;
			record.purchasecountperlimit = (byte)info.limit_max;
			record.purchaselimithide = (byte)info.limit_hide;
			record.tabId = info.tab_id;
			record.name = info.shop_name[languageIndex];
			record.desc = info.shop_desc[languageIndex];
			record.priceId = DataFunc.ConvertHexU32(info.price_code);
			_data[i] = record;
		}
	}

	public static ShopDataManager instance
	{
		get { return LoadInstance(); }
	}

	/// <summary>
	/// Loads the table from the datatable bundle on first use; a failed load stays null and is
	/// tried again on the next access.
	/// </summary>
	private static ShopDataManager LoadInstance()
	{
		if (_instance == null)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "shopdata_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<ShopDataManager>(assetPath, "shopdata_cn", false);
		}

		return _instance;
	}

	/// <summary>
	/// The first row whose shopId is the given id, or null.
	/// </summary>
	public static ShopData GetData(int shopId)
	{
		foreach (ShopData record in instance.data)
		{
			if (record.shopId == shopId)
			{
				return record;
			}
		}

		return null;
	}

	/// <summary>
	/// Out-of-range indexes, negatives included, give null.
	/// </summary>
	public static ShopData GetDataAtIndex(int index)
	{
		if (0 <= index && index < instance.data.Length)
		{
			return instance.data[index];
		}

		return null;
	}

	/// <summary>
	/// The first row whose column fieldNo has the value; both sides compare as ToString text, so 5
	/// and "5" match.
	/// </summary>
	public static ShopData GetDataWithValue(int fieldNo, object value)
	{
		foreach (ShopData record in instance.data)
		{
			if (record.GetValueAtIndex(fieldNo).ToString() == value.ToString())
			{
				return record;
			}
		}

		return null;
	}

	/// <summary>
	/// Like GetDataWithValue but gives the row's index, skipping null rows; -1 when none matches.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		ShopData[] records = instance.data;
		for (int i = 0; i < records.Length; ++i)
		{
			if (records[i] == null)
			{
				continue;
			}

			if (records[i].GetValueAtIndex(fieldNo).ToString() == value.ToString())
			{
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// The price of one paid laboratory action: the functional item row (ShopCategory.FunctionalItem)
	/// whose item id is the action's GoodsContentsType number, in jewels when it has a jewel price and
	/// in gold otherwise; 0 when the table has no such row.
	/// </summary>
	public static int GetAmountOfMoneyForGoodsContents(GoodsContentsType contentsType)
	{
		foreach (ShopData record in instance.data)
		{
			if (record.category != (int)ShopCategory.FunctionalItem || record.itemId != (int)contentsType)
			{
				continue;
			}

			return record.gamecashPrice > 0 ? record.gamecashPrice : record.goldPrice;
		}

		return 0;
	}

	/// <summary>
	/// The monthly delivery kind of a shop row: the monthly delivery rows (ShopCategory.MonthlyDelivery)
	/// are, in table order, the Normal, Renew, Premium and PremiumRenew deliveries. Any other id gives
	/// None.
	/// </summary>
	public static MonthlyDeliveryType GetShopDataForMonthlyDelivery(int shopId)
	{
		int order = 0;
		foreach (ShopData record in instance.data)
		{
			if (record.category != (int)ShopCategory.MonthlyDelivery)
			{
				continue;
			}

			++order;
			if (record.shopId == shopId)
			{
				return (MonthlyDeliveryType)order;
			}
		}

		return MonthlyDeliveryType.None;
	}

	/// <summary>
	/// The shop row of a monthly delivery kind, in the order GetShopDataForMonthlyDelivery(int) reads;
	/// null when the table has no row for it.
	/// </summary>
	public ShopData GetShopDataForMonthlyDelivery(MonthlyDeliveryType deliveryType)
	{
		int order = 0;
		foreach (ShopData record in _data)
		{
			if (record.category != (int)ShopCategory.MonthlyDelivery)
			{
				continue;
			}

			++order;
			if (order == (int)deliveryType)
			{
				return record;
			}
		}

		return null;
	}

	/// <summary>
	/// The gold price row for taking off a bound equipment that has been taken off unSetCount times.
	/// </summary>
	public ShopData GetDataWithEquipUnSetCount(int unSetCount)
	{
		return GetUnSetData(ShopItemCategory.Equipment, unSetCount);
	}

	/// <summary>
	/// The gold price row for taking off a bound rune that has been taken off unSetCount times.
	/// </summary>
	public ShopData GetDataWithRuneUnSetCount(int unSetCount)
	{
		return GetUnSetData(ShopItemCategory.RuneSlot, unSetCount);
	}

	/// <summary>
	/// The unset prices are the rows of the EquipUnSet tab, one per item kind and count: the row
	/// whose count is unSetCount, or past the last count the row with the highest count. Null when
	/// the kind has no row.
	/// </summary>
	private ShopData GetUnSetData(ShopItemCategory itemCategory, int unSetCount)
	{
		ShopData highest = null;
		foreach (ShopData record in _data)
		{
			if (record.tap != (byte)ShopDataTabMenu.EquipUnSet || record.itemCategory != (byte)itemCategory)
			{
				continue;
			}

			if (record.count == unSetCount)
			{
				return record;
			}

			if (highest == null || record.count > highest.count)
			{
				highest = record;
			}
		}

		if (highest != null && unSetCount > highest.count)
		{
			return highest;
		}

		return null;
	}

	public void SaveDataCache()
	{
		ES2.Save(UtilFunc.JsonSerialize(_data), GetCacheFileName());
	}

	/// <summary>
	/// Replaces the rows with the cached ones; without a cache file the loaded rows stay.
	/// </summary>
	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		if (ES2.Exists(fileName) == false)
		{
			return;
		}

		_data = UtilFunc.JsonDeserialize<ShopData[]>(ES2.Load<string>(fileName));
	}

	public bool IsHaveDataCache()
	{
		return ES2.Exists(GetCacheFileName());
	}

	private string GetCacheFileName()
	{
		return "ShopData_CN";
	}
}
