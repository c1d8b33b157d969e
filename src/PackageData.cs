/*
 * One row of the PackageData table: a package id, two counts, twenty shop id slots and two image
 * columns. ReadData fills every field from one CSV record by fixed column position.
 * GetValueAtIndex hands back the same column by number as a boxed object, and CopyTo transfers all
 * fields to another instance. The i constants tie these together, since each equals both the
 * ReadData field index and the switch case. Adding or moving a column therefore means updating the
 * constant, field, ReadData, GetValueAtIndex and CopyTo together.
 */
using UnityEngine;

[System.Serializable]
public class PackageData
{
	/// <summary>
	/// Byte constants are enough because the column numbers stop at 24.
	/// </summary>
	public const byte iPackageId = 0;
	public const byte iMainNum = 1;
	public const byte iSubNum = 2;
	public const byte iShopId1 = 3;
	public const byte iShopId2 = 4;
	public const byte iShopId3 = 5;
	public const byte iShopId4 = 6;
	public const byte iShopId5 = 7;
	public const byte iShopId6 = 8;
	public const byte iShopId7 = 9;
	public const byte iShopId8 = 10;
	public const byte iShopId9 = 11;
	public const byte iShopId10 = 12;
	public const byte iShopId11 = 13;
	public const byte iShopId12 = 14;
	public const byte iShopId13 = 15;
	public const byte iShopId14 = 16;
	public const byte iShopId15 = 17;
	public const byte iShopId16 = 18;
	public const byte iShopId17 = 19;
	public const byte iShopId18 = 20;
	public const byte iShopId19 = 21;
	public const byte iShopId20 = 22;
	public const byte iPackageImage = 23;
	public const byte iImage2 = 24;
	
	[SerializeField]
	private int _packageId;
	[SerializeField]
	private int _mainNum;
	[SerializeField]
	private int _subNum;
	/// <summary>
	/// The twenty shop id slots are separate fields rather than an array, so reaching them by
	/// position goes through GetValueAtIndex with the slot number plus 2.
	/// </summary>
	[SerializeField]
	private int _shopId1;
	[SerializeField]
	private int _shopId2;
	[SerializeField]
	private int _shopId3;
	[SerializeField]
	private int _shopId4;
	[SerializeField]
	private int _shopId5;
	[SerializeField]
	private int _shopId6;
	[SerializeField]
	private int _shopId7;
	[SerializeField]
	private int _shopId8;
	[SerializeField]
	private int _shopId9;
	[SerializeField]
	private int _shopId10;
	[SerializeField]
	private int _shopId11;
	[SerializeField]
	private int _shopId12;
	[SerializeField]
	private int _shopId13;
	[SerializeField]
	private int _shopId14;
	[SerializeField]
	private int _shopId15;
	[SerializeField]
	private int _shopId16;
	[SerializeField]
	private int _shopId17;
	[SerializeField]
	private int _shopId18;
	[SerializeField]
	private int _shopId19;
	[SerializeField]
	private int _shopId20;
	/// <summary>
	/// packageImage is the only string column in the row; every other column is an int.
	/// </summary>
	[SerializeField]
	private string _packageImage;
	[SerializeField]
	private int _image2;
	
	#region Properties
	/// <summary>
	/// These properties only pass values through to the private fields. Unity serializes the
	/// [SerializeField] fields, not the properties, and nothing here checks ranges.
	/// </summary>
	public int packageId
	{
		set{ _packageId = value; }
		get{ return _packageId; }
	}

	public int mainNum
	{
		set{ _mainNum = value; }
		get{ return _mainNum; }
	}

	public int subNum
	{
		set{ _subNum = value; }
		get{ return _subNum; }
	}

	public int shopId1
	{
		set{ _shopId1 = value; }
		get{ return _shopId1; }
	}

	public int shopId2
	{
		set{ _shopId2 = value; }
		get{ return _shopId2; }
	}

	public int shopId3
	{
		set{ _shopId3 = value; }
		get{ return _shopId3; }
	}

	public int shopId4
	{
		set{ _shopId4 = value; }
		get{ return _shopId4; }
	}

	public int shopId5
	{
		set{ _shopId5 = value; }
		get{ return _shopId5; }
	}

	public int shopId6
	{
		set{ _shopId6 = value; }
		get{ return _shopId6; }
	}

	public int shopId7
	{
		set{ _shopId7 = value; }
		get{ return _shopId7; }
	}

	public int shopId8
	{
		set{ _shopId8 = value; }
		get{ return _shopId8; }
	}

	public int shopId9
	{
		set{ _shopId9 = value; }
		get{ return _shopId9; }
	}

	public int shopId10
	{
		set{ _shopId10 = value; }
		get{ return _shopId10; }
	}

	public int shopId11
	{
		set{ _shopId11 = value; }
		get{ return _shopId11; }
	}

	public int shopId12
	{
		set{ _shopId12 = value; }
		get{ return _shopId12; }
	}

	public int shopId13
	{
		set{ _shopId13 = value; }
		get{ return _shopId13; }
	}

	public int shopId14
	{
		set{ _shopId14 = value; }
		get{ return _shopId14; }
	}

	public int shopId15
	{
		set{ _shopId15 = value; }
		get{ return _shopId15; }
	}

	public int shopId16
	{
		set{ _shopId16 = value; }
		get{ return _shopId16; }
	}

	public int shopId17
	{
		set{ _shopId17 = value; }
		get{ return _shopId17; }
	}

	public int shopId18
	{
		set{ _shopId18 = value; }
		get{ return _shopId18; }
	}

	public int shopId19
	{
		set{ _shopId19 = value; }
		get{ return _shopId19; }
	}

	public int shopId20
	{
		set{ _shopId20 = value; }
		get{ return _shopId20; }
	}

	public string packageImage
	{
		set{ _packageImage = value; }
		get{ return _packageImage; }
	}

	public int image2
	{
		set{ _image2 = value; }
		get{ return _image2; }
	}

	#endregion
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record returns before any field is touched, so the row keeps
		// its previous values, or its defaults if it is new.
		if(reader == null || reader.IsRecordEmpty()) return;
		
		// The id-like columns, including image2 at index 24, are read as raw text through
		// DataFunc.ConvertHexU32. Only mainNum, subNum and packageImage use typed GetField
		// conversion.
		packageId = DataFunc.ConvertHexU32(reader.GetField(0));
		// mainNum and subNum are plain integer columns parsed by CsvHelper.
		mainNum = reader.GetField<int>(1);
		subNum = reader.GetField<int>(2);
		// Shop slot N sits in column N plus 2, so shopId1 reads field 3 and shopId20 reads field
		// 22, matching the i constants.
		shopId1 = DataFunc.ConvertHexU32(reader.GetField(3));
		shopId2 = DataFunc.ConvertHexU32(reader.GetField(4));
		shopId3 = DataFunc.ConvertHexU32(reader.GetField(5));
		shopId4 = DataFunc.ConvertHexU32(reader.GetField(6));
		shopId5 = DataFunc.ConvertHexU32(reader.GetField(7));
		shopId6 = DataFunc.ConvertHexU32(reader.GetField(8));
		shopId7 = DataFunc.ConvertHexU32(reader.GetField(9));
		shopId8 = DataFunc.ConvertHexU32(reader.GetField(10));
		shopId9 = DataFunc.ConvertHexU32(reader.GetField(11));
		shopId10 = DataFunc.ConvertHexU32(reader.GetField(12));
		shopId11 = DataFunc.ConvertHexU32(reader.GetField(13));
		shopId12 = DataFunc.ConvertHexU32(reader.GetField(14));
		shopId13 = DataFunc.ConvertHexU32(reader.GetField(15));
		shopId14 = DataFunc.ConvertHexU32(reader.GetField(16));
		shopId15 = DataFunc.ConvertHexU32(reader.GetField(17));
		shopId16 = DataFunc.ConvertHexU32(reader.GetField(18));
		shopId17 = DataFunc.ConvertHexU32(reader.GetField(19));
		shopId18 = DataFunc.ConvertHexU32(reader.GetField(20));
		shopId19 = DataFunc.ConvertHexU32(reader.GetField(21));
		shopId20 = DataFunc.ConvertHexU32(reader.GetField(22));
		// Column 23 is kept as text with no conversion.
		packageImage = reader.GetField<string>(23);
		image2 = DataFunc.ConvertHexU32(reader.GetField(24));
	}
	
	/// <summary>
	/// Boxes the selected column: int columns come back as a boxed int and column 23 as a string.
	/// For example, index 3 returns shopId1 and index 22 returns shopId20.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0:
				return packageId;

			case 1:
				return mainNum;

			case 2:
				return subNum;

			case 3:
				return shopId1;

			case 4:
				return shopId2;

			case 5:
				return shopId3;

			case 6:
				return shopId4;

			case 7:
				return shopId5;

			case 8:
				return shopId6;

			case 9:
				return shopId7;

			case 10:
				return shopId8;

			case 11:
				return shopId9;

			case 12:
				return shopId10;

			case 13:
				return shopId11;

			case 14:
				return shopId12;

			case 15:
				return shopId13;

			case 16:
				return shopId14;

			case 17:
				return shopId15;

			case 18:
				return shopId16;

			case 19:
				return shopId17;

			case 20:
				return shopId18;

			case 21:
				return shopId19;

			case 22:
				return shopId20;

			case 23:
				return packageImage;

			case 24:
				return image2;

		}
		
		// An index below 0 or above 24 returns null.
		return null;
	}

	/// <summary>
	/// Copies all 25 fields by property assignment. other must not be null, and packageImage ends
	/// up sharing the same immutable string.
	/// </summary>
	public void CopyTo(PackageData other)
	{
		other.packageId = packageId;
		other.mainNum = mainNum;
		other.subNum = subNum;
		other.shopId1 = shopId1;
		other.shopId2 = shopId2;
		other.shopId3 = shopId3;
		other.shopId4 = shopId4;
		other.shopId5 = shopId5;
		other.shopId6 = shopId6;
		other.shopId7 = shopId7;
		other.shopId8 = shopId8;
		other.shopId9 = shopId9;
		other.shopId10 = shopId10;
		other.shopId11 = shopId11;
		other.shopId12 = shopId12;
		other.shopId13 = shopId13;
		other.shopId14 = shopId14;
		other.shopId15 = shopId15;
		other.shopId16 = shopId16;
		other.shopId17 = shopId17;
		other.shopId18 = shopId18;
		other.shopId19 = shopId19;
		other.shopId20 = shopId20;
		other.packageImage = packageImage;
		other.image2 = image2;
	}

}
