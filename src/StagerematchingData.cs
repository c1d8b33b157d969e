/*
 * Holds one row of a two-column table, a byte number and a shop id, with the same read,
 * indexed-get and copy methods as the other row classes.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class StagerematchingData
{

	public const byte iStagerematchingNo = 0;
	public const byte iShopId = 1;
	[SerializeField]
	private byte _stagerematchingNo;

	[SerializeField]
	private int _shopId;

	public byte stagerematchingNo {
		get { return _stagerematchingNo; }
		set { _stagerematchingNo = value; }
	}

	public int shopId {
		get { return _shopId; }
		set { _shopId = value; }
	}

	public void ReadData(CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty()) {
			return;
		}

		stagerematchingNo = reader.GetField<byte>(0);
		// The shop id is read as raw text and passed through DataFunc.ConvertHexU32 rather than
		// read as a plain int.
		shopId = DataFunc.ConvertHexU32(reader.GetField(1));
	}

	public object GetValueAtIndex(int index)
	{
		switch(index) {
		case iStagerematchingNo: return stagerematchingNo;
		case iShopId: return shopId;
		default: return null;
		}
	}

	public void CopyTo(StagerematchingData other)
	{
		other.stagerematchingNo = stagerematchingNo;
		other.shopId = shopId;
	}
}
