/*
 * Holds one row of a reward table loaded from CSV. ReadData fills the properties from a CsvReader
 * record by column position, GetValueAtIndex returns a property boxed as object for the same
 * column number, and CopyTo copies each property onto another instance. The byte constants are
 * both CSV column indexes and switch keys, so renumbering one moves both lookups.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class ContentsRewardTable {
	// 보상ID(영웅/아이템/에테르/신성력) | 봅상 유형 | 값 1 | 값 2 | 값 3 | 내부 보상 ID
	public const byte iRewardId = 0;
	public const byte iRewardResType = 1;
	public const byte iRewardValue01 = 2;
	public const byte iRewardValue02 = 3;
	public const byte iRewardValue03 = 4;
	public const byte iRewardValue04 = 5;

	[SerializeField]
	private int				_rewardId;
	[SerializeField]
	private byte			_rewardResType;
	[SerializeField]
	private string				_rewardValue01;
	[SerializeField]
	private string				_rewardValue02;
	[SerializeField]
	private string				_rewardValue03;
	[SerializeField]
	private string				_rewardValue04;

	public int rewardId { 
		get { return _rewardId; } 
		set { _rewardId = value; }
	}
	public byte rewardResType { 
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

	/// <summary>
	/// A null reader or an empty record leaves every property untouched; if a conversion throws
	/// partway, properties already assigned keep their new values.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		rewardId = reader.GetField<int>(iRewardId);
		rewardResType = reader.GetField<byte>(iRewardResType);
		rewardValue01 = reader.GetField<string>(iRewardValue01);
		rewardValue02 = reader.GetField<string>(iRewardValue02);
		rewardValue03 = reader.GetField<string>(iRewardValue03);
		rewardValue04 = reader.GetField<string>(iRewardValue04);
	}

	/// <summary>
	/// Index 2, for example, returns rewardValue01; any index other than 0 to 5 returns null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case iRewardId : return rewardId;
			case iRewardResType : return rewardResType;
			case iRewardValue01 : return rewardValue01;
			case iRewardValue02 : return rewardValue02;
			case iRewardValue03 : return rewardValue03;
			case iRewardValue04 : return rewardValue04;
		}

		return null;
	}

	/// <summary>
	/// other must be non-null; all six properties are overwritten.
	/// </summary>
	public void CopyTo(ContentsRewardTable other)
	{
		other.rewardId = rewardId;
		other.rewardResType = rewardResType;
		other.rewardValue01 = rewardValue01;
		other.rewardValue02 = rewardValue02;
		other.rewardValue03 = rewardValue03;
		other.rewardValue04 = rewardValue04;
	}
}
