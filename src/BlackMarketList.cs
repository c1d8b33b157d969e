using UnityEngine;

/// <summary>
/// Per-group sale settings for the black market, keyed by the same groupId as BlackMarketItem.
/// </summary>
[System.Serializable]
public class BlackMarketList 
{
	public const byte iGroupId = 0;    //상품그룹ID[hex]GROUP_ID
	public const byte iMaxSale = 1;    //판매개수MAX_SALE
	public const byte iWeightValue = 2;    //층별가중치WEIGHT_VALUE
		
	[SerializeField]
	private int	 	_groupId;    //상품그룹ID[hex]GROUP_ID
	[SerializeField]
	private int	 	_maxSale;    //판매개수MAX_SALE
	[SerializeField]
	private int	 	_weightValue;    //층별가중치WEIGHT_VALUE
	
	public int groupId { get{ return _groupId; } set{ _groupId = value; } }
	public int maxSale { get{ return _maxSale; } set{ _maxSale = value; } }
	public int weightValue { get{ return _weightValue; } set{ _weightValue = value; } }
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;
			
		// The group id is read as hex text; the sale count is read as a decimal number.
		groupId = DataFunc.ConvertHexU32(reader.GetField(iGroupId));
		maxSale = reader.GetField<int>(iMaxSale);
		weightValue = reader.GetField<int>(iWeightValue);
	}
	
	/// <summary>
	/// Returns null for any index other than 0..2.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case iGroupId:	return groupId;    //상품그룹ID[hex]GROUP_ID
			case iMaxSale:	return maxSale;    //판매개수MAX_SALE
			case iWeightValue:	return weightValue;    //층별가중치WEIGHT_VALUE
		}
		return null;
	}
		
	public void CopyTo(BlackMarketList other)
	{
		other.groupId = groupId;    //상품그룹ID[hex]GROUP_ID
		other.maxSale = maxSale;    //판매개수MAX_SALE
		other.weightValue = weightValue;    //층별가중치WEIGHT_VALUE
	}
}
