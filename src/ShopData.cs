/*
 * Holds one row of a shop table as a Unity-serializable record with 34 columns. ReadData fills
 * every field from the current CsvReader record by fixed column position. GetValueAtIndex reads a
 * field back as a boxed object by the same position, using the i-prefixed constants. CopyTo writes
 * every field onto another instance. The constants, the literal indexes in ReadData and the switch
 * cases all number columns 0 to 33 in declaration order, so they must be changed together. Columns
 * 0, 4, 7 and 17 are read as raw text and run through DataFunc.ConvertHexU32; the rest use
 * CsvHelper's typed GetField.
 */
using UnityEngine;

using CsvHelper;

[System.Serializable]
public class ShopData
{
	/// <summary>
	/// Column positions 0 to 33 with no gaps, shared by the CSV layout and GetValueAtIndex.
	/// ReadData repeats them as literal numbers, so renumbering one here means editing the matching
	/// GetField call too, or the two will silently disagree.
	/// </summary>
	public const byte iShopId = 0;
	public const byte iCategory = 1;
	public const byte iCount = 2;
	public const byte iCountBonus = 3;
	public const byte iPackageId = 4;
	public const byte iPackageGroupid = 5;
	public const byte iItemCategory = 6;
	public const byte iItemId = 7;
	public const byte iFirstBonus = 8;
	public const byte iEquiptable = 9;
	public const byte iEquiptable2 = 10;
	public const byte iCashPrice = 11;
	public const byte iCashPriceSale = 12;
	public const byte iGamecashPrice = 13;
	public const byte iFriendPrice = 14;
	public const byte iCoinPrice = 15;
	public const byte iGoldPrice = 16;
	public const byte iItemCodePrice = 17;
	public const byte iItemPrice = 18;
	public const byte iTap = 19;
	public const byte iDisplay = 20;
	public const byte iDisplayNum = 21;
	public const byte iSell = 22;
	public const byte iSale = 23;
	public const byte iFrame = 24;
	public const byte iIconTag = 25;
	public const byte iSellCountry = 26;
	public const byte iPurchaselimittype = 27;
	public const byte iPurchasecountperlimit = 28;
	public const byte iPurchaselimithide = 29;
	public const byte iTabId = 30;
	public const byte iName = 31;
	public const byte iDesc = 32;
	public const byte iPriceId = 33;
	
	/// <summary>
	/// The fields are private with [SerializeField] so Unity serializes them; the properties below
	/// only pass values through. Each field's type sets how ReadData parses its column, so byte
	/// fields accept only 0 to 255.
	/// </summary>
	[SerializeField]
	private int _shopId;
	[SerializeField]
	private int _category;
	[SerializeField]
	private int _count;
	[SerializeField]
	private int _countBonus;
	[SerializeField]
	private int _packageId;
	[SerializeField]
	private int _packageGroupid;
	[SerializeField]
	private byte _itemCategory;
	[SerializeField]
	private int _itemId;
	[SerializeField]
	private int _firstBonus;
	[SerializeField]
	private int _equiptable;
	[SerializeField]
	private int _equiptable2;
	[SerializeField]
	private int _cashPrice;
	[SerializeField]
	private int _cashPriceSale;
	[SerializeField]
	private int _gamecashPrice;
	[SerializeField]
	private int _friendPrice;
	[SerializeField]
	private int _coinPrice;
	[SerializeField]
	private int _goldPrice;
	[SerializeField]
	private int _itemCodePrice;
	[SerializeField]
	private int _itemPrice;
	[SerializeField]
	private byte _tap;
	[SerializeField]
	private string _display;
	[SerializeField]
	private byte _displayNum;
	[SerializeField]
	private byte _sell;
	[SerializeField]
	private float _sale;
	[SerializeField]
	private byte _frame;
	[SerializeField]
	private byte _iconTag;
	[SerializeField]
	private int _sellCountry;
	[SerializeField]
	private byte _purchaselimittype;
	[SerializeField]
	private byte _purchasecountperlimit;
	[SerializeField]
	private byte _purchaselimithide;
	[SerializeField]
	private int _tabId;
	[SerializeField]
	private string _name;
	[SerializeField]
	private string _desc;
	[SerializeField]
	private int _priceId;
	
	/// <summary>
	/// Plain get/set wrapper; like every property in this class it does no validation and stores
	/// whatever it is given.
	/// </summary>
	public int shopId {
		get {
			return _shopId;
		}
		set {
			_shopId = value;
		}
	}
	public int category {
		get {
			return _category;
		}
		set {
			_category = value;
		}
	}
	public int count {
		get {
			return _count;
		}
		set {
			_count = value;
		}
	}
	public int countBonus {
		get {
			return _countBonus;
		}
		set {
			_countBonus = value;
		}
	}
	public int packageId {
		get {
			return _packageId;
		}
		set {
			_packageId = value;
		}
	}
	public int packageGroupid {
		get {
			return _packageGroupid;
		}
		set {
			_packageGroupid = value;
		}
	}
	public byte itemCategory {
		get {
			return _itemCategory;
		}
		set {
			_itemCategory = value;
		}
	}
	public int itemId {
		get {
			return _itemId;
		}
		set {
			_itemId = value;
		}
	}
	public int firstBonus {
		get {
			return _firstBonus;
		}
		set {
			_firstBonus = value;
		}
	}
	public int equiptable {
		get {
			return _equiptable;
		}
		set {
			_equiptable = value;
		}
	}
	public int equiptable2 {
		get {
			return _equiptable2;
		}
		set {
			_equiptable2 = value;
		}
	}
	public int cashPrice {
		get {
			return _cashPrice;
		}
		set {
			_cashPrice = value;
		}
	}
	public int cashPriceSale {
		get {
			return _cashPriceSale;
		}
		set {
			_cashPriceSale = value;
		}
	}
	public int gamecashPrice {
		get {
			return _gamecashPrice;
		}
		set {
			_gamecashPrice = value;
		}
	}
	public int friendPrice {
		get {
			return _friendPrice;
		}
		set {
			_friendPrice = value;
		}
	}
	public int coinPrice {
		get {
			return _coinPrice;
		}
		set {
			_coinPrice = value;
		}
	}
	public int goldPrice {
		get {
			return _goldPrice;
		}
		set {
			_goldPrice = value;
		}
	}
	public int itemCodePrice {
		get {
			return _itemCodePrice;
		}
		set {
			_itemCodePrice = value;
		}
	}
	public int itemPrice {
		get {
			return _itemPrice;
		}
		set {
			_itemPrice = value;
		}
	}
	public byte tap {
		get {
			return _tap;
		}
		set {
			_tap = value;
		}
	}
	public string display {
		get {
			return _display;
		}
		set {
			_display = value;
		}
	}
	public byte displayNum {
		get {
			return _displayNum;
		}
		set {
			_displayNum = value;
		}
	}
	public byte sell {
		get {
			return _sell;
		}
		set {
			_sell = value;
		}
	}
	/// <summary>
	/// The only float column. GetValueAtIndex returns it boxed as float, so callers must unbox it
	/// as float, not as int or double.
	/// </summary>
	public float sale {
		get {
			return _sale;
		}
		set {
			_sale = value;
		}
	}
	public byte frame {
		get {
			return _frame;
		}
		set {
			_frame = value;
		}
	}
	public byte iconTag {
		get {
			return _iconTag;
		}
		set {
			_iconTag = value;
		}
	}
	public int sellCountry {
		get {
			return _sellCountry;
		}
		set {
			_sellCountry = value;
		}
	}
	public byte purchaselimittype {
		get {
			return _purchaselimittype;
		}
		set {
			_purchaselimittype = value;
		}
	}
	public byte purchasecountperlimit {
		get {
			return _purchasecountperlimit;
		}
		set {
			_purchasecountperlimit = value;
		}
	}
	public byte purchaselimithide {
		get {
			return _purchaselimithide;
		}
		set {
			_purchaselimithide = value;
		}
	}
	public int tabId {
		get {
			return _tabId;
		}
		set {
			_tabId = value;
		}
	}
	public string name {
		get {
			return _name;
		}
		set {
			_name = value;
		}
	}
	public string desc {
		get {
			return _desc;
		}
		set {
			_desc = value;
		}
	}
	public int priceId {
		get {
			return _priceId;
		}
		set {
			_priceId = value;
		}
	}
	
	/// <summary>
	/// Overwrites every field from the reader's current record, which the caller must already have
	/// moved to with Read. A null reader or an empty record leaves the instance untouched and
	/// reports nothing, so a reused instance keeps the previous row's values. If a field fails to
	/// convert, CsvHelper throws partway through, after the earlier fields have already been
	/// replaced.
	/// </summary>
	public void ReadData(CsvReader reader) {
		if (reader != null && !reader.IsRecordEmpty()) {
			// Column 0 is fetched as raw text with the untyped GetField and converted by
			// DataFunc.ConvertHexU32 rather than parsed as a decimal number. Columns 4, 7 and 17
			// are handled the same way, so their CSV text must be in the form that helper expects.
			shopId = DataFunc.ConvertHexU32 (reader.GetField (0));
			category = reader.GetField<int> (1);
			count = reader.GetField<int> (2);
			countBonus = reader.GetField<int> (3);
			packageId = DataFunc.ConvertHexU32 (reader.GetField (4));
			packageGroupid = reader.GetField<int> (5);
			// Byte columns fail to convert for text outside 0 to 255, such as 300 or -1. CsvHelper
			// then throws and the rest of the row is not read.
			itemCategory = reader.GetField<byte> (6);
			itemId = DataFunc.ConvertHexU32 (reader.GetField (7));
			firstBonus = reader.GetField<int> (8);
			equiptable = reader.GetField<int> (9);
			equiptable2 = reader.GetField<int> (10);
			cashPrice = reader.GetField<int> (11);
			cashPriceSale = reader.GetField<int> (12);
			gamecashPrice = reader.GetField<int> (13);
			friendPrice = reader.GetField<int> (14);
			coinPrice = reader.GetField<int> (15);
			goldPrice = reader.GetField<int> (16);
			itemCodePrice = DataFunc.ConvertHexU32 (reader.GetField (17));
			itemPrice = reader.GetField<int> (18);
			tap = reader.GetField<byte> (19);
			// Text columns are stored exactly as the reader returns them; nothing further is done
			// to them here.
			display = reader.GetField<string> (20);
			displayNum = reader.GetField<byte> (21);
			sell = reader.GetField<byte> (22);
			sale = reader.GetField<float> (23);
			frame = reader.GetField<byte> (24);
			iconTag = reader.GetField<byte> (25);
			sellCountry = reader.GetField<int> (26);
			purchaselimittype = reader.GetField<byte> (27);
			purchasecountperlimit = reader.GetField<byte> (28);
			purchaselimithide = reader.GetField<byte> (29);
			tabId = reader.GetField<int> (30);
			name = reader.GetField<string> (31);
			desc = reader.GetField<string> (32);
			priceId = reader.GetField<int> (33);
		}
	}
	
	/// <summary>
	/// Maps a column position to the field's current value, boxed; pass the i-constants rather than
	/// bare numbers. Byte fields come back as a boxed byte. For example, index 6 (iItemCategory)
	/// yields a boxed byte, so (int)GetValueAtIndex(6) throws InvalidCastException while
	/// (byte)GetValueAtIndex(6) works.
	/// </summary>
	public object GetValueAtIndex (int index) {
		switch (index) {
		case(iShopId):
			return shopId;
		case(iCategory):
			return category;
		case(iCount):
			return count;
		case(iCountBonus):
			return countBonus;
		case(iPackageId):
			return packageId;
		case(iPackageGroupid):
			return packageGroupid;
		case(iItemCategory):
			return itemCategory;
		case(iItemId):
			return itemId;
		case(iFirstBonus):
			return firstBonus;
		case(iEquiptable):
			return equiptable;
		case(iEquiptable2):
			return equiptable2;
		case(iCashPrice):
			return cashPrice;
		case(iCashPriceSale):
			return cashPriceSale;
		case(iGamecashPrice):
			return gamecashPrice;
		case(iFriendPrice):
			return friendPrice;
		case(iCoinPrice):
			return coinPrice;
		case(iGoldPrice):
			return goldPrice;
		case(iItemCodePrice):
			return itemCodePrice;
		case(iItemPrice):
			return itemPrice;
		case(iTap):
			return tap;
		case(iDisplay):
			return display;
		case(iDisplayNum):
			return displayNum;
		case(iSell):
			return sell;
		case(iSale):
			return sale;
		case(iFrame):
			return frame;
		case(iIconTag):
			return iconTag;
		case(iSellCountry):
			return sellCountry;
		case(iPurchaselimittype):
			return purchaselimittype;
		case(iPurchasecountperlimit):
			return purchasecountperlimit;
		case(iPurchaselimithide):
			return purchaselimithide;
		case(iTabId):
			return tabId;
		case(iName):
			return name;
		case(iDesc):
			return desc;
		case(iPriceId):
			return priceId;
		}
		
		// Reached for any index outside 0 to 33, such as -1 or 34. String fields are also null
		// until ReadData sets them, so a null result alone does not tell a bad index from an unset
		// value.
		return null;
	}
	
	/// <summary>
	/// Assigns all 34 fields onto other through its properties, leaving it equal field by field.
	/// Strings are shared by reference, which is harmless because strings are immutable. A null
	/// other throws NullReferenceException at the first assignment, and copying an instance onto
	/// itself changes nothing.
	/// </summary>
	public void CopyTo ( ShopData other )
	{
		other.shopId = shopId;
		other.category = category;
		other.count = count;
		other.countBonus = countBonus;
		other.packageId = packageId;
		other.packageGroupid = packageGroupid;
		other.itemCategory = itemCategory;
		other.itemId = itemId;
		other.firstBonus = firstBonus;
		other.equiptable = equiptable;
		other.equiptable2 = equiptable2;
		other.cashPrice = cashPrice;
		other.cashPriceSale = cashPriceSale;
		other.gamecashPrice = gamecashPrice;
		other.friendPrice = friendPrice;
		other.coinPrice = coinPrice;
		other.goldPrice = goldPrice;
		other.itemCodePrice = itemCodePrice;
		other.itemPrice = itemPrice;
		other.tap = tap;
		other.display = display;
		other.displayNum = displayNum;
		other.sell = sell;
		other.sale = sale;
		other.frame = frame;
		other.iconTag = iconTag;
		other.sellCountry = sellCountry;
		other.purchaselimittype = purchaselimittype;
		other.purchasecountperlimit = purchasecountperlimit;
		other.purchaselimithide = purchaselimithide;
		other.tabId = tabId;
		other.name = name;
		other.desc = desc;
		other.priceId = priceId;
	}
}
