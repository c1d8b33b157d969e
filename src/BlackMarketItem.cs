/*
 * Holds one record of the BlackMarketItem table: eight int columns and one byte column. ReadData
 * parses a CsvHelper row by column position, and GetValueAtIndex returns the same columns by that
 * position for the manager's text-based searches. CopyTo duplicates a record into another one.
 */
using UnityEngine;

[System.Serializable]
public class BlackMarketItem 
{
	/// <summary>
	/// These constants are both CSV column positions and GetValueAtIndex keys, so when a column
	/// moves in the source file, only these values need to change.
	/// </summary>
	public const byte iGroupId = 0;    //상품그룹ID[hex]GROUP_ID
	public const byte iSaleType = 1;    //상품종류[hex]SALE_TYPE
	public const byte iSaleId = 2;    //상품ID[hex]SALE_ID
	public const byte iMinValue = 3;    //최소수치MIN_VALUE
	public const byte iMaxValue = 4;    //최대수치MAX_VALUE
	public const byte iCostType = 5;    //재화종류COST_TYPE
	public const byte iCostValue = 6;    //가격COST_VALUE
	public const byte iCostEvent = 7;    //가격Event코드COST_EVENT
	public const byte iWeightValue = 8;    //층별가중치WEIGHT_VALUE
		
	[SerializeField]
	private int	 	_groupId;    //상품그룹ID[hex]GROUP_ID
	[SerializeField]
	private int	 	_saleType;    //상품종류[hex]SALE_TYPE
	[SerializeField]
	private int	 	_saleId;    //상품ID[hex]SALE_ID
	[SerializeField]
	private int	 	_minValue;    //최소수치MIN_VALUE
	[SerializeField]
	private int	 	_maxValue;    //최대수치MAX_VALUE
	[SerializeField]
	private byte	 	_costType;    //재화종류COST_TYPE
	[SerializeField]
	private int	 	_costValue;    //가격COST_VALUE
	[SerializeField]
	private int	 	_costEvent;    //가격Event코드COST_EVENT
	[SerializeField]
	private int	 	_weightValue;    //층별가중치WEIGHT_VALUE
	
	public int groupId { get{ return _groupId; } set{ _groupId = value; } }
	public int saleType { get{ return _saleType; } set{ _saleType = value; } }
	public int saleId { get{ return _saleId; } set{ _saleId = value; } }
	public int minValue { get{ return _minValue; } set{ _minValue = value; } }
	public int maxValue { get{ return _maxValue; } set{ _maxValue = value; } }
	public byte costType { get{ return _costType; } set{ _costType = value; } }
	public int costValue { get{ return _costValue; } set{ _costValue = value; } }
	public int costEvent { get{ return _costEvent; } set{ _costEvent = value; } }
	public int weightValue { get{ return _weightValue; } set{ _weightValue = value; } }
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record leaves all fields unchanged.
		if (reader == null || reader.IsRecordEmpty())
			return;
			
		// The first three columns are taken as raw text and passed through DataFunc.ConvertHexU32
		// before being stored in int properties. The other columns go through CsvHelper's typed
		// GetField.
		groupId = DataFunc.ConvertHexU32(reader.GetField(iGroupId));
		saleType = DataFunc.ConvertHexU32(reader.GetField(iSaleType));
		saleId = DataFunc.ConvertHexU32(reader.GetField(iSaleId));
		minValue = reader.GetField<int>(iMinValue);
		maxValue = reader.GetField<int>(iMaxValue);
		// costType is the only byte column, so GetValueAtIndex returns it as a boxed byte rather
		// than an int.
		costType = reader.GetField<byte>(iCostType);
		costValue = reader.GetField<int>(iCostValue);
		costEvent = reader.GetField<int>(iCostEvent);
		weightValue = reader.GetField<int>(iWeightValue);
	}
	
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case iGroupId:	return groupId;    //상품그룹ID[hex]GROUP_ID
			case iSaleType:	return saleType;    //상품종류[hex]SALE_TYPE
			case iSaleId:	return saleId;    //상품ID[hex]SALE_ID
			case iMinValue:	return minValue;    //최소수치MIN_VALUE
			case iMaxValue:	return maxValue;    //최대수치MAX_VALUE
			case iCostType:	return costType;    //재화종류COST_TYPE
			case iCostValue:	return costValue;    //가격COST_VALUE
			case iCostEvent:	return costEvent;    //가격Event코드COST_EVENT
			case iWeightValue:	return weightValue;    //층별가중치WEIGHT_VALUE
		}
		// Indexes outside 0 to 8 return null.
		return null;
	}
		
	/// <summary>
	/// Copies all nine fields into an existing other; a new field needs a line here as well.
	/// </summary>
	public void CopyTo(BlackMarketItem other)
	{
		other.groupId = groupId;    //상품그룹ID[hex]GROUP_ID
		other.saleType = saleType;    //상품종류[hex]SALE_TYPE
		other.saleId = saleId;    //상품ID[hex]SALE_ID
		other.minValue = minValue;    //최소수치MIN_VALUE
		other.maxValue = maxValue;    //최대수치MAX_VALUE
		other.costType = costType;    //재화종류COST_TYPE
		other.costValue = costValue;    //가격COST_VALUE
		other.costEvent = costEvent;    //가격Event코드COST_EVENT
		other.weightValue = weightValue;    //층별가중치WEIGHT_VALUE
	}
}
