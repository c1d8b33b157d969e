/*
 * Holds one row of a shop suggestion table as a Unity-serializable record with 15 columns.
 * ReadData fills the fields from the current CsvReader record by position. GetValueAtIndex returns
 * a field boxed by the same position, and CopyTo copies every field to another instance. Columns
 * 8, 9 and 13 are read as raw text and converted by DataFunc.ConvertHexU32. The start and end
 * dates are kept as unparsed strings, and no date parsing happens here.
 */
using UnityEngine;

using CsvHelper;

[System.Serializable]
public class ShopSuggestionTable
{
	/// <summary>
	/// Column positions 0 to 14. ReadData repeats them as literal numbers, so both places must
	/// change together.
	/// </summary>
	public const byte iSuggestionId = 0;
	public const byte iType = 1;
	public const byte iTitle = 2;
	public const byte iDesText = 3;
	public const byte iStartDate = 4;
	public const byte iEndDate = 5;
	public const byte iSuggestionItemType = 6;
	public const byte iSuggestionImageType = 7;
	public const byte iSuggestionItemId = 8;
	public const byte iPlace = 9;
	public const byte iDisplayNum = 10;
	public const byte iImage = 11;
	public const byte iImage1 = 12;
	public const byte iImage2 = 13;
	public const byte iConditionQuest = 14;
	
	/// <summary>
	/// suggestionId is a byte, so an id above 255 in the CSV makes ReadData throw rather than wrap
	/// around.
	/// </summary>
	[SerializeField]
	private byte _suggestionId;
	[SerializeField]
	private byte _type;
	[SerializeField]
	private string _title;
	[SerializeField]
	private string _desText;
	/// <summary>
	/// Dates stay as the raw CSV text, so an empty or malformed date is not caught here.
	/// </summary>
	[SerializeField]
	private string _startDate;
	[SerializeField]
	private string _endDate;
	[SerializeField]
	private byte _suggestionItemType;
	[SerializeField]
	private byte _suggestionImageType;
	[SerializeField]
	private int _suggestionItemId;
	[SerializeField]
	private int _place;
	[SerializeField]
	private byte _displayNum;
	[SerializeField]
	private string _image;
	[SerializeField]
	private string _image1;
	[SerializeField]
	private int _image2;
	[SerializeField]
	private byte _conditionQuest;
	
	public byte suggestionId {
		get {
			return _suggestionId;
		}
		set {
			_suggestionId = value;
		}
	}
	public byte type {
		get {
			return _type;
		}
		set {
			_type = value;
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
	public string startDate {
		get {
			return _startDate;
		}
		set {
			_startDate = value;
		}
	}
	public string endDate {
		get {
			return _endDate;
		}
		set {
			_endDate = value;
		}
	}
	public byte suggestionItemType {
		get {
			return _suggestionItemType;
		}
		set {
			_suggestionItemType = value;
		}
	}
	public byte suggestionImageType {
		get {
			return _suggestionImageType;
		}
		set {
			_suggestionImageType = value;
		}
	}
	public int suggestionItemId {
		get {
			return _suggestionItemId;
		}
		set {
			_suggestionItemId = value;
		}
	}
	public int place {
		get {
			return _place;
		}
		set {
			_place = value;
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
	public string image {
		get {
			return _image;
		}
		set {
			_image = value;
		}
	}
	public string image1 {
		get {
			return _image1;
		}
		set {
			_image1 = value;
		}
	}
	public int image2 {
		get {
			return _image2;
		}
		set {
			_image2 = value;
		}
	}
	public byte conditionQuest {
		get {
			return _conditionQuest;
		}
		set {
			_conditionQuest = value;
		}
	}
	
	/// <summary>
	/// Overwrites every field from the reader's current record. A null reader or an empty record is
	/// silently ignored and the old values stay in place.
	/// </summary>
	public void ReadData(CsvReader reader) {
		if (reader != null && !reader.IsRecordEmpty()) {
			suggestionId = reader.GetField<byte> (0);
			type = reader.GetField<byte> (1);
			title = reader.GetField<string> (2);
			desText = reader.GetField<string> (3);
			startDate = reader.GetField<string> (4);
			endDate = reader.GetField<string> (5);
			suggestionItemType = reader.GetField<byte> (6);
			suggestionImageType = reader.GetField<byte> (7);
			// The raw text of columns 8, 9 and 13 goes through DataFunc.ConvertHexU32 instead of
			// decimal parsing, and the result is stored as an int.
			suggestionItemId = DataFunc.ConvertHexU32 (reader.GetField (8));
			place = DataFunc.ConvertHexU32 (reader.GetField (9));
			displayNum = reader.GetField<byte> (10);
			image = reader.GetField<string> (11);
			image1 = reader.GetField<string> (12);
			image2 = DataFunc.ConvertHexU32 (reader.GetField (13));
			conditionQuest = reader.GetField<byte> (14);
		}
	}
	
	/// <summary>
	/// Boxes the field at a column position. For index 0 the result is a boxed byte, so casting it
	/// straight to int throws InvalidCastException.
	/// </summary>
	public object GetValueAtIndex (int index) {
		switch (index) {
		case(iSuggestionId):
			return suggestionId;
		case(iType):
			return type;
		case(iTitle):
			return title;
		case(iDesText):
			return desText;
		case(iStartDate):
			return startDate;
		case(iEndDate):
			return endDate;
		case(iSuggestionItemType):
			return suggestionItemType;
		case(iSuggestionImageType):
			return suggestionImageType;
		case(iSuggestionItemId):
			return suggestionItemId;
		case(iPlace):
			return place;
		case(iDisplayNum):
			return displayNum;
		case(iImage):
			return image;
		case(iImage1):
			return image1;
		case(iImage2):
			return image2;
		case(iConditionQuest):
			return conditionQuest;
		}
		
		// Returned for any index outside 0 to 14. It looks the same as a string field that is
		// still null.
		return null;
	}
	
	/// <summary>
	/// Copies all 15 fields onto other; a null other throws on the first assignment.
	/// </summary>
	public void CopyTo ( ShopSuggestionTable other )
	{
		other.suggestionId = suggestionId;
		other.type = type;
		other.title = title;
		other.desText = desText;
		other.startDate = startDate;
		other.endDate = endDate;
		other.suggestionItemType = suggestionItemType;
		other.suggestionImageType = suggestionImageType;
		other.suggestionItemId = suggestionItemId;
		other.place = place;
		other.displayNum = displayNum;
		other.image = image;
		other.image1 = image1;
		other.image2 = image2;
		other.conditionQuest = conditionQuest;
	}
}
