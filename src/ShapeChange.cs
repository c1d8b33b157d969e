/*
 * Holds one CSV row with three columns: an equip grade byte and two ints, costItem and costValue.
 * Each can be reached by column number 0 to 2.
 */
using UnityEngine;

[System.Serializable]
public class ShapeChange
{
	[SerializeField]
	byte _equipGrade;
	public byte equipGrade {
		get { return _equipGrade; }
		set { _equipGrade = value; }
	}
	public const byte iEquipGrade = 0;
	[SerializeField]
	int _costItem;
	public int costItem {
		get { return _costItem; }
		set { _costItem = value; }
	}
	public const byte iCostItem = 1;
	[SerializeField]
	int _costValue;
	public int costValue {
		get { return _costValue; }
		set { _costValue = value; }
	}
	public const byte iCostValue = 2;
	
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty()) return;
		
		equipGrade = reader.GetField<byte>(iEquipGrade);
		// costItem goes through DataFunc.ConvertHexU32 on the raw text, while costValue uses the
		// typed int read.
		costItem = DataFunc.ConvertHexU32(reader.GetField(iCostItem));
		costValue = reader.GetField<int>(iCostValue);
	}
	
	public object GetValueAtIndex(int index)
	{
		switch (index) {
		case iEquipGrade:
				return equipGrade;
		case iCostItem:
				return costItem;
		case iCostValue:
				return costValue;
		}
		// Any index other than 0, 1 or 2 gives null.
		return null;
	}
	
	public void CopyTo(ShapeChange other)
	{
		other.equipGrade = equipGrade;
		other.costItem = costItem;
		other.costValue = costValue;
    }
}
