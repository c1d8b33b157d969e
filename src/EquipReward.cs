/*
 * A row holding weightNo, weightValue and equipCode. ReadData reads it from CSV, GetValueAtIndex
 * makes it reachable by column number for lookups, and CopyTo copies it into another instance.
 */
using UnityEngine;
using System;

[System.Serializable]
public class EquipReward
{
	#region Field Index
	/// <summary>
	/// These column positions are shared by ReadData and GetValueAtIndex.
	/// </summary>
	public const byte iWeightNo = 0;
	public const byte iWeightValue = 1;
	public const byte iEquipCode = 2;
	#endregion
	#region Serialized Fields
	[SerializeField] private int _weightNo;
	[SerializeField] private int _weightValue;
	[SerializeField] private int _equipCode;
	#endregion

	#region Unserialized Properties
	public int weightNo
	{
		get {
			return _weightNo;
		}
		set {
			_weightNo = value;
		}
	}

	public int weightValue
	{
		get {
			return _weightValue;
		}
		set {
			_weightValue = value;
		}
	}

	public int equipCode
	{
		get {
			return _equipCode;
		}
		set {
			_equipCode = value;
		}
	}

	#endregion

	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;

		weightNo = reader.GetField<int>(iWeightNo);
		weightValue = reader.GetField<int>(iWeightValue);
		// The equipment code is read as text and converted by DataFunc.ConvertHexU32, while the
		// two weight columns use plain int conversion.
		equipCode = DataFunc.ConvertHexU32(reader.GetField(iEquipCode));
	}


	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
			case iWeightNo: return weightNo;
			case iWeightValue: return weightValue;
			case iEquipCode: return equipCode;
			// Any index outside 0 to 2 returns null.
			default: return null;
		}
	}

	public void CopyTo(EquipReward other)
	{
		other.weightNo = weightNo;
		other.weightValue = weightValue;
		other.equipCode = equipCode;
	}

}
