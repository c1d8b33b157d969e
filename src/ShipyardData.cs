/*
 * Holds one shipyard row read from a CSV record, with nine columns numbered 0 to 8 by its
 * constants. ReadData fills the fields by position. GetValueAtIndex returns one field, boxed, for
 * a column number. CopyTo overwrites another row with all nine values.
 */
using UnityEngine;

[System.Serializable]
public class ShipyardData
{
	[SerializeField]
	byte _worldType;
	public byte worldType {
		get { return _worldType; }
		set { _worldType = value; }
	}
	public const byte iWorldType = 0;
	[SerializeField]
	int _shipyardType;
	public int shipyardType {
		get { return _shipyardType; }
		set { _shipyardType = value; }
	}
	public const byte iShipyardType = 1;
	[SerializeField]
	string _name;
	/// <summary>
	/// This is the row's own text column, not an object name, since the class is a plain
	/// serializable type.
	/// </summary>
	public string name {
		get { return _name; }
		set { _name = value; }
	}
	public const byte iName = 2;
	[SerializeField]
	string _timeRequired;
	/// <summary>
	/// Held as text; nothing in this class converts it to a number.
	/// </summary>
	public string timeRequired {
		get { return _timeRequired; }
		set { _timeRequired = value; }
	}
	public const byte iTimeRequired = 3;
	[SerializeField]
	byte _repairHpType;
	public byte repairHpType {
		get { return _repairHpType; }
		set { _repairHpType = value; }
	}
	public const byte iRepairHpType = 4;
	[SerializeField]
	float _repairHpValue;
	public float repairHpValue {
		get { return _repairHpValue; }
		set { _repairHpValue = value; }
	}
	public const byte iRepairHpValue = 5;
	[SerializeField]
	int _shopId;
	public int shopId {
		get { return _shopId; }
		set { _shopId = value; }
	}
	public const byte iShopId = 6;
	[SerializeField]
	string _display;
	public string display {
		get { return _display; }
		set { _display = value; }
	}
	public const byte iDisplay = 7;
	[SerializeField]
	string _line;
	public string line {
		get { return _line; }
		set { _line = value; }
	}
	public const byte iLine = 8;
	
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// Returns without touching any field when the reader is null or the record is empty.
		if(reader == null || reader.IsRecordEmpty()) return;
		
		worldType = reader.GetField<byte>(iWorldType);
		shipyardType = reader.GetField<int>(iShipyardType);
		name = reader.GetField<string>(iName);
		timeRequired = reader.GetField<string>(iTimeRequired);
		repairHpType = reader.GetField<byte>(iRepairHpType);
		repairHpValue = reader.GetField<float>(iRepairHpValue);
		// Only shopId is converted through DataFunc.ConvertHexU32; the other columns use typed
		// reads.
		shopId = DataFunc.ConvertHexU32(reader.GetField(iShopId));
		display = reader.GetField<string>(iDisplay);
		line = reader.GetField<string>(iLine);
	}
	
	public object GetValueAtIndex(int index)
	{
		switch (index) {
		case iWorldType:
				return worldType;
		case iShipyardType:
				return shipyardType;
		case iName:
				return name;
		case iTimeRequired:
				return timeRequired;
		case iRepairHpType:
				return repairHpType;
		case iRepairHpValue:
				return repairHpValue;
		case iShopId:
				return shopId;
		case iDisplay:
				return display;
		case iLine:
				return line;
		}
		// Unknown indices, such as 9, give null.
		return null;
	}
	
	/// <summary>
	/// Assigns every field onto other, which must already exist.
	/// </summary>
	public void CopyTo(ShipyardData other)
	{
		other.worldType = worldType;
		other.shipyardType = shipyardType;
		other.name = name;
		other.timeRequired = timeRequired;
		other.repairHpType = repairHpType;
		other.repairHpValue = repairHpValue;
		other.shopId = shopId;
		other.display = display;
		other.line = line;
    }
}
