/*
 * Holds one row of a shop list table as a Unity-serializable record with 15 columns. ReadData
 * fills the fields from the current CsvReader record by position. GetValueAtIndex returns one
 * field boxed by the same position, and CopyTo copies all fields to another instance. The
 * i-constants, the literal indexes in ReadData and the switch cases all number columns 0 to 14 in
 * declaration order and must be changed together. Every column here is parsed by CsvHelper's typed
 * GetField, with no DataFunc conversion.
 */
using UnityEngine;

using CsvHelper;

[System.Serializable]
public class ShopListTable
{
	/// <summary>
	/// Column positions for the CSV layout and GetValueAtIndex. iDisplayNum is 2 here, but ShopData
	/// has a constant with the same name set to 21, so always qualify these constants with their
	/// own class.
	/// </summary>
	public const byte iShoplistId = 0;
	public const byte iShoplistType = 1;
	public const byte iDisplayNum = 2;
	public const byte iTitle = 3;
	public const byte iDesText = 4;
	public const byte iIcon = 5;
	public const byte iNpcImage = 6;
	public const byte iTagNew = 7;
	public const byte iTagHot = 8;
	public const byte iTagSale = 9;
	public const byte iResource01 = 10;
	public const byte iResource02 = 11;
	public const byte iResource03 = 12;
	public const byte iResource04 = 13;
	public const byte iProductOrigin = 14;
	
	[SerializeField]
	private int _shoplistId;
	[SerializeField]
	private int _shoplistType;
	/// <summary>
	/// Byte fields such as this one make ReadData throw on CSV values above 255 or below 0.
	/// </summary>
	[SerializeField]
	private byte _displayNum;
	[SerializeField]
	private string _title;
	[SerializeField]
	private string _desText;
	[SerializeField]
	private string _icon;
	[SerializeField]
	private string _npcImage;
	[SerializeField]
	private byte _tagNew;
	[SerializeField]
	private byte _tagHot;
	[SerializeField]
	private byte _tagSale;
	[SerializeField]
	private byte _resource01;
	[SerializeField]
	private byte _resource02;
	[SerializeField]
	private byte _resource03;
	[SerializeField]
	private byte _resource04;
	[SerializeField]
	private byte _productOrigin;
	
	public int shoplistId {
		get {
			return _shoplistId;
		}
		set {
			_shoplistId = value;
		}
	}
	public int shoplistType {
		get {
			return _shoplistType;
		}
		set {
			_shoplistType = value;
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
	public string title {
		get {
			return _title;
		}
		set {
			_title = value;
		}
	}
	public string desText {
		get {
			return _desText;
		}
		set {
			_desText = value;
		}
	}
	public string icon {
		get {
			return _icon;
		}
		set {
			_icon = value;
		}
	}
	public string npcImage {
		get {
			return _npcImage;
		}
		set {
			_npcImage = value;
		}
	}
	public byte tagNew {
		get {
			return _tagNew;
		}
		set {
			_tagNew = value;
		}
	}
	public byte tagHot {
		get {
			return _tagHot;
		}
		set {
			_tagHot = value;
		}
	}
	public byte tagSale {
		get {
			return _tagSale;
		}
		set {
			_tagSale = value;
		}
	}
	public byte resource01 {
		get {
			return _resource01;
		}
		set {
			_resource01 = value;
		}
	}
	public byte resource02 {
		get {
			return _resource02;
		}
		set {
			_resource02 = value;
		}
	}
	public byte resource03 {
		get {
			return _resource03;
		}
		set {
			_resource03 = value;
		}
	}
	public byte resource04 {
		get {
			return _resource04;
		}
		set {
			_resource04 = value;
		}
	}
	public byte productOrigin {
		get {
			return _productOrigin;
		}
		set {
			_productOrigin = value;
		}
	}
	
	/// <summary>
	/// Overwrites all 15 fields from the reader's current record. A null reader or an empty record
	/// leaves the instance as it was, with no error. If a conversion fails, CsvHelper throws after
	/// the earlier fields are already set, leaving the object half updated.
	/// </summary>
	public void ReadData(CsvReader reader) {
		if (reader != null && !reader.IsRecordEmpty()) {
			shoplistId = reader.GetField<int> (0);
			shoplistType = reader.GetField<int> (1);
			displayNum = reader.GetField<byte> (2);
			title = reader.GetField<string> (3);
			desText = reader.GetField<string> (4);
			icon = reader.GetField<string> (5);
			npcImage = reader.GetField<string> (6);
			tagNew = reader.GetField<byte> (7);
			tagHot = reader.GetField<byte> (8);
			tagSale = reader.GetField<byte> (9);
			resource01 = reader.GetField<byte> (10);
			resource02 = reader.GetField<byte> (11);
			resource03 = reader.GetField<byte> (12);
			resource04 = reader.GetField<byte> (13);
			productOrigin = reader.GetField<byte> (14);
		}
	}
	
	/// <summary>
	/// Returns the field at a column position, boxed. The byte columns 2 and 7 to 14 come back as a
	/// boxed byte, so they must be unboxed as byte before being widened to int.
	/// </summary>
	public object GetValueAtIndex (int index) {
		switch (index) {
		case(iShoplistId):
			return shoplistId;
		case(iShoplistType):
			return shoplistType;
		case(iDisplayNum):
			return displayNum;
		case(iTitle):
			return title;
		case(iDesText):
			return desText;
		case(iIcon):
			return icon;
		case(iNpcImage):
			return npcImage;
		case(iTagNew):
			return tagNew;
		case(iTagHot):
			return tagHot;
		case(iTagSale):
			return tagSale;
		case(iResource01):
			return resource01;
		case(iResource02):
			return resource02;
		case(iResource03):
			return resource03;
		case(iResource04):
			return resource04;
		case(iProductOrigin):
			return productOrigin;
		}
		
		// Any index outside 0 to 14 ends up here. String fields are also null until ReadData sets
		// them.
		return null;
	}
	
	/// <summary>
	/// Copies all 15 fields onto other through its properties; other must not be null.
	/// </summary>
	public void CopyTo ( ShopListTable other )
	{
		other.shoplistId = shoplistId;
		other.shoplistType = shoplistType;
		other.displayNum = displayNum;
		other.title = title;
		other.desText = desText;
		other.icon = icon;
		other.npcImage = npcImage;
		other.tagNew = tagNew;
		other.tagHot = tagHot;
		other.tagSale = tagSale;
		other.resource01 = resource01;
		other.resource02 = resource02;
		other.resource03 = resource03;
		other.resource04 = resource04;
		other.productOrigin = productOrigin;
	}
}
