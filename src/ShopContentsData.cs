/*
 * Holds one shop contents row read from a CSV record, with twenty columns numbered 0 to 19 by the
 * byte constants. ReadData fills the fields from the record by position. GetValueAtIndex returns
 * one field, boxed, for a column number. CopyTo overwrites another row with all twenty values. The
 * constants are the shared key between these three methods, so adding or reordering a column means
 * changing all of them.
 */
using UnityEngine;

[System.Serializable]
public class ShopContentsData
{
	[SerializeField]
	int _shopId;
	public int shopId {
		get { return _shopId; }
		set { _shopId = value; }
	}
	/// <summary>
	/// shopId is column 0 here but column 6 in ShipyardData; each table numbers its own columns.
	/// </summary>
	public const byte iShopId = 0;
	[SerializeField]
	byte _content;
	public byte content {
		get { return _content; }
		set { _content = value; }
	}
	public const byte iContent = 1;
	[SerializeField]
	int _tab;
	public int tab {
		get { return _tab; }
		set { _tab = value; }
	}
	public const byte iTab = 2;
	[SerializeField]
	int _eventCode;
	public int eventCode {
		get { return _eventCode; }
		set { _eventCode = value; }
	}
	public const byte iEventCode = 3;
	[SerializeField]
	int _tabId;
	public int tabId {
		get { return _tabId; }
		set { _tabId = value; }
	}
	public const byte iTabId = 4;
	[SerializeField]
	string _name;
	public string name {
		get { return _name; }
		set { _name = value; }
	}
	public const byte iName = 5;
	[SerializeField]
	string _desc;
	public string desc {
		get { return _desc; }
		set { _desc = value; }
	}
	public const byte iDesc = 6;
	[SerializeField]
	int _purchaseType;
	public int purchaseType {
		get { return _purchaseType; }
		set { _purchaseType = value; }
	}
	public const byte iPurchaseType = 7;
	[SerializeField]
	int _purchaseNum;
	public int purchaseNum {
		get { return _purchaseNum; }
		set { _purchaseNum = value; }
	}
	public const byte iPurchaseNum = 8;
	[SerializeField]
	byte _purchaselimittype;
	public byte purchaselimittype {
		get { return _purchaselimittype; }
		set { _purchaselimittype = value; }
	}
	/// <summary>
	/// The two purchase limit fields are stored as bytes, which hold 0 to 255.
	/// </summary>
	public const byte iPurchaselimittype = 9;
	[SerializeField]
	byte _purchasecountperlimit;
	public byte purchasecountperlimit {
		get { return _purchasecountperlimit; }
		set { _purchasecountperlimit = value; }
	}
	public const byte iPurchasecountperlimit = 10;
	[SerializeField]
	byte _resourceType;
	public byte resourceType {
		get { return _resourceType; }
		set { _resourceType = value; }
	}
	public const byte iResourceType = 11;
	[SerializeField]
	int _resourceId;
	public int resourceId {
		get { return _resourceId; }
		set { _resourceId = value; }
	}
	public const byte iResourceId = 12;
	[SerializeField]
	int _resourceCount;
	public int resourceCount {
		get { return _resourceCount; }
		set { _resourceCount = value; }
	}
	public const byte iResourceCount = 13;
	[SerializeField]
	int _resourceCount2;
	public int resourceCount2 {
		get { return _resourceCount2; }
		set { _resourceCount2 = value; }
	}
	public const byte iResourceCount2 = 14;
	[SerializeField]
	int _gacha1;
	public int gacha1 {
		get { return _gacha1; }
		set { _gacha1 = value; }
	}
	public const byte iGacha1 = 15;
	[SerializeField]
	int _gacha2;
	public int gacha2 {
		get { return _gacha2; }
		set { _gacha2 = value; }
	}
	public const byte iGacha2 = 16;
	[SerializeField]
	byte _displayNum;
	public byte displayNum {
		get { return _displayNum; }
		set { _displayNum = value; }
	}
	public const byte iDisplayNum = 17;
	[SerializeField]
	string _display;
	public string display {
		get { return _display; }
		set { _display = value; }
	}
	public const byte iDisplay = 18;
	[SerializeField]
	byte _frame;
	public byte frame {
		get { return _frame; }
		set { _frame = value; }
	}
	public const byte iFrame = 19;
	
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record returns early and leaves the fields unchanged.
		if(reader == null || reader.IsRecordEmpty()) return;
		
		// shopId, purchaseType and resourceId are passed as raw text to DataFunc.ConvertHexU32.
		// Every other column uses the typed GetField for its field type.
		shopId = DataFunc.ConvertHexU32(reader.GetField(iShopId));
		content = reader.GetField<byte>(iContent);
		tab = reader.GetField<int>(iTab);
		eventCode = reader.GetField<int>(iEventCode);
		tabId = reader.GetField<int>(iTabId);
		// name and desc store the cell text exactly as the reader returns it.
		name = reader.GetField<string>(iName);
		desc = reader.GetField<string>(iDesc);
		purchaseType = DataFunc.ConvertHexU32(reader.GetField(iPurchaseType));
		purchaseNum = reader.GetField<int>(iPurchaseNum);
		purchaselimittype = reader.GetField<byte>(iPurchaselimittype);
		purchasecountperlimit = reader.GetField<byte>(iPurchasecountperlimit);
		// resourceType, resourceId and the two counts sit in consecutive columns 11 to 14.
		resourceType = reader.GetField<byte>(iResourceType);
		resourceId = DataFunc.ConvertHexU32(reader.GetField(iResourceId));
		resourceCount = reader.GetField<int>(iResourceCount);
		resourceCount2 = reader.GetField<int>(iResourceCount2);
		gacha1 = reader.GetField<int>(iGacha1);
		gacha2 = reader.GetField<int>(iGacha2);
		// displayNum is a byte and display is text; they are separate columns, 17 and 18.
		displayNum = reader.GetField<byte>(iDisplayNum);
		display = reader.GetField<string>(iDisplay);
		frame = reader.GetField<byte>(iFrame);
	}
	
	public object GetValueAtIndex(int index)
	{
		// Each case returns the field boxed in its declared type, so content comes back as a boxed
		// byte and tab as a boxed int.
		switch (index) {
		case iShopId:
				return shopId;
		case iContent:
				return content;
		case iTab:
				return tab;
		case iEventCode:
				return eventCode;
		case iTabId:
				return tabId;
		case iName:
				return name;
		case iDesc:
				return desc;
		case iPurchaseType:
				return purchaseType;
		case iPurchaseNum:
				return purchaseNum;
		case iPurchaselimittype:
				return purchaselimittype;
		case iPurchasecountperlimit:
				return purchasecountperlimit;
		case iResourceType:
				return resourceType;
		case iResourceId:
				return resourceId;
		case iResourceCount:
				return resourceCount;
		case iResourceCount2:
				return resourceCount2;
		case iGacha1:
				return gacha1;
		case iGacha2:
				return gacha2;
		case iDisplayNum:
				return displayNum;
		case iDisplay:
				return display;
		case iFrame:
				return frame;
		}
		// Column numbers outside 0 to 19 fall through to null.
		return null;
	}
	
	/// <summary>
	/// Copies field by field in column order, so every field of other is overwritten.
	/// </summary>
	public void CopyTo(ShopContentsData other)
	{
		other.shopId = shopId;
		other.content = content;
		other.tab = tab;
		other.eventCode = eventCode;
		other.tabId = tabId;
		other.name = name;
		other.desc = desc;
		other.purchaseType = purchaseType;
		other.purchaseNum = purchaseNum;
		other.purchaselimittype = purchaselimittype;
		other.purchasecountperlimit = purchasecountperlimit;
		other.resourceType = resourceType;
		other.resourceId = resourceId;
		other.resourceCount = resourceCount;
		other.resourceCount2 = resourceCount2;
		other.gacha1 = gacha1;
		other.gacha2 = gacha2;
		other.displayNum = displayNum;
		other.display = display;
		other.frame = frame;
    }
}
