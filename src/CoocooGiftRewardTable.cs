/*
 * Holds one row of a gift reward table loaded from CSV: an id, two int type columns, four string
 * values and two string descriptions. ReadData fills properties from a CsvReader record by column
 * position, GetValueAtIndex returns a property boxed as object for the same column number, and
 * CopyTo copies each property onto another instance. Each byte constant is used both as the CSV
 * column index and as the switch key, so the two lookups stay aligned.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class CoocooGiftRewardTable {
	// (리워드 테이블자동)보상ID(뽑기) | 보상의 종류 종류에따른 강화 보상 | 토큰 종류 | 보상 시 쓰일 테이블 기준ID | 값2 | 값3 | 값4 | 설명1 | 설명2
	public const byte iShopId = 0;
	public const byte iRewardType = 1;
	public const byte iRewardResType = 2;
	public const byte iRewardValue01 = 3;
	public const byte iRewardValue02 = 4;
	public const byte iRewardValue03 = 5;
	public const byte iRewardValue04 = 6;
	public const byte iDesc01 = 7;
	public const byte iDesc02 = 8;

	[SerializeField]
	private int				_shopId;
	[SerializeField]
	private int				_rewardType;
	[SerializeField]
	private int				_rewardResType;
	[SerializeField]
	private string				_rewardValue01;
	[SerializeField]
	private string				_rewardValue02;
	[SerializeField]
	private string				_rewardValue03;
	[SerializeField]
	private string				_rewardValue04;
	[SerializeField]
	private string				_desc01;
	[SerializeField]
	private string				_desc02;

	public int shopId { 
		get { return _shopId; } 
		set { _shopId = value; }
	}
	public int rewardType { 
		get { return _rewardType; } 
		set { _rewardType = value; }
	}
	public int rewardResType { 
		get { return _rewardResType; } 
		set { _rewardResType = value; }
	}
	public string rewardValue01 { 
		get { return _rewardValue01; } 
		set { _rewardValue01 = value; }
	}
	public string rewardValue02 { 
		get { return _rewardValue02; } 
		set { _rewardValue02 = value; }
	}
	public string rewardValue03 { 
		get { return _rewardValue03; } 
		set { _rewardValue03 = value; }
	}
	public string rewardValue04 { 
		get { return _rewardValue04; } 
		set { _rewardValue04 = value; }
	}
	public string desc01 { 
		get { return _desc01; } 
		set { _desc01 = value; }
	}
	public string desc02 { 
		get { return _desc02; } 
		set { _desc02 = value; }
	}

	/// <summary>
	/// Reads columns 0 to 8 in order; a null reader or an empty record leaves every property
	/// untouched, and a conversion that throws partway leaves earlier properties already
	/// overwritten.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		// shopId is read as raw text through DataFunc.ConvertHexU32, while rewardType and
		// rewardResType use typed int conversion.
		shopId = DataFunc.ConvertHexU32(reader.GetField(iShopId));
		rewardType = reader.GetField<int>(iRewardType);
		rewardResType = reader.GetField<int>(iRewardResType);
		rewardValue01 = reader.GetField<string>(iRewardValue01);
		rewardValue02 = reader.GetField<string>(iRewardValue02);
		rewardValue03 = reader.GetField<string>(iRewardValue03);
		rewardValue04 = reader.GetField<string>(iRewardValue04);
		desc01 = reader.GetField<string>(iDesc01);
		desc02 = reader.GetField<string>(iDesc02);
	}

	/// <summary>
	/// Index 7, for example, returns desc01; any index other than 0 to 8 returns null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case iShopId : return shopId;
			case iRewardType : return rewardType;
			case iRewardResType : return rewardResType;
			case iRewardValue01 : return rewardValue01;
			case iRewardValue02 : return rewardValue02;
			case iRewardValue03 : return rewardValue03;
			case iRewardValue04 : return rewardValue04;
			case iDesc01 : return desc01;
			case iDesc02 : return desc02;
		}

		return null;
	}

	/// <summary>
	/// other must be non-null; all nine properties are overwritten.
	/// </summary>
	public void CopyTo(CoocooGiftRewardTable other)
	{
		other.shopId = shopId;
		other.rewardType = rewardType;
		other.rewardResType = rewardResType;
		other.rewardValue01 = rewardValue01;
		other.rewardValue02 = rewardValue02;
		other.rewardValue03 = rewardValue03;
		other.rewardValue04 = rewardValue04;
		other.desc01 = desc01;
		other.desc02 = desc02;
	}
}
