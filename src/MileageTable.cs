/*
 * Holds one two-column row pairing a shop id with a reward point count, read from a CsvHelper
 * record, readable by column number through GetValueAtIndex and copyable with CopyTo.
 */
using System;

using UnityEngine;

[Serializable]
public class MileageTable
{
	public const byte iShopId = 0;
	public const byte iRewardPoint = 1;

	[SerializeField]
	private Int32 _shopId;

	[SerializeField]
	private Int32 _rewardPoint;

	public MileageTable()
	{
	}

	public Int32 shopId {
		get { return _shopId; }
		set { _shopId = value; }
	}

	public Int32 rewardPoint {
		get { return _rewardPoint; }
		set { _rewardPoint = value; }
	}

	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty()){
			return;
		}
		// shopId goes through DataFunc.ConvertHexU32 on the raw text, rewardPoint through typed
		// GetField<Int32>.
		shopId = DataFunc.ConvertHexU32(reader.GetField(0));
		rewardPoint = reader.GetField<Int32>(1);
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0: return shopId;
		case 1: return rewardPoint;
		default:
			break;
		}
		return null;
	}

	public void CopyTo(MileageTable other)
	{
		other.shopId = shopId;
		other.rewardPoint = rewardPoint;
	}
}
