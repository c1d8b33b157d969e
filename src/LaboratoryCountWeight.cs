/*
 * Holds one three-column weight row. ReadData parses it from a CsvHelper record, GetValueAtIndex
 * exposes columns 0 to 2 by number, and CopyTo copies it into another row.
 */
using System;
using CsvHelper;

[Serializable]
public class LaboratoryCountWeight
{
	public const byte iWeightIdx = 0;
	public byte weightIdx { get { return _weightIdx; } set { _weightIdx = value; } } 
	[UnityEngine.SerializeField]
	private byte _weightIdx;

	public const byte iWeight = 1;
	public int weight { get { return _weight; } set { _weight = value; } } 
	[UnityEngine.SerializeField]
	private int _weight;

	public const byte iMultiple = 2;
	/// <summary>
	/// multiple is a float, so manager lookups that compare text see its ToString form in the
	/// current culture.
	/// </summary>
	public float multiple { get { return _multiple; } set { _multiple = value; } } 
	[UnityEngine.SerializeField]
	private float _multiple;

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record leaves the row unchanged.
		if (reader == null || reader.IsRecordEmpty()) return;

		weightIdx = reader.GetField<byte>(0);
		weight = reader.GetField<int>(1);
		multiple = reader.GetField<float>(2);
	}

	public object GetValueAtIndex (int index)
	{
		switch (index) {
		case 0:
			return weightIdx;
		case 1:
			return weight;
		case 2:
			return multiple;
		default:
			return null;
		}
	}

	public void CopyTo (LaboratoryCountWeight other)
	{
		other.weightIdx = weightIdx;
		other.weight = weight;
		other.multiple = multiple;
	}
}
