/*
 * Defines FaceData, one row of a table that holds a portrait name and up to four expression names,
 * each with an x and y offset. ReadData fills a row from a CSV record using the column indices in
 * the iXxx constants. GetValueAtIndex returns fields by those same indices, so callers can read
 * any column generically. CopyTo copies all 13 fields into another row.
 */
using System;
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class FaceData
{
	/// <summary>
	/// Each expression takes three consecutive columns: the name, then the x offset, then the y
	/// offset; GetValueAtIndex relies on this numbering.
	/// </summary>
	public const byte iFaceillust = 0;							//立绘
	public const byte iEmo1 = 1;								//表情1
	public const byte iEmo1x = 2;								//表情1偏移x
	public const byte iEmo1y = 3;								//表情1偏移y
	public const byte iEmo2 = 4;								//表情2
	public const byte iEmo2x = 5;								//表情2偏移x
	public const byte iEmo2y = 6;								//表情2偏移y
	public const byte iEmo3 = 7;								//表情3
	public const byte iEmo3x = 8;								//表情3偏移x
	public const byte iEmo3y = 9;								//表情3偏移y
	public const byte iEmo4 = 10;								//表情4
	public const byte iEmo4x = 11;								//表情4偏移x
	public const byte iEmo4y = 12;								//表情4偏移y
	[SerializeField]
	private string _faceillust;
	[SerializeField]
	private string _emo1;
	[SerializeField]
	private float _emo1x = 0;
	[SerializeField]
	private float _emo1y = 0;
	[SerializeField]
	private string _emo2;
	[SerializeField]
	private float _emo2x = 0;
	[SerializeField]
	private float _emo2y = 0;
	[SerializeField]
	private string _emo3;
	[SerializeField]
	private float _emo3x = 0;
	[SerializeField]
	private float _emo3y = 0;
	[SerializeField]
	private string _emo4;
	[SerializeField]
	private float _emo4x = 0;
	[SerializeField]
	private float _emo4y = 0;

	public string faceillust { get { return _faceillust; } set { _faceillust = value; } }
	public string emo1 { get { return _emo1; } set { _emo1 = value; } }
	public float emo1x { get { return _emo1x; } set { _emo1x = value; } }
	public float emo1y { get { return _emo1y; } set { _emo1y = value; } }
	public string emo2 { get { return _emo2; } set { _emo2 = value; } }
	public float emo2x { get { return _emo2x; } set { _emo2x = value; } }
	public float emo2y { get { return _emo2y; } set { _emo2y = value; } }
	public string emo3 { get { return _emo3; } set { _emo3 = value; } }
	public float emo3x { get { return _emo3x; } set { _emo3x = value; } }
	public float emo3y { get { return _emo3y; } set { _emo3y = value; } }
	public string emo4 { get { return _emo4; } set { _emo4 = value; } }
	public float emo4x { get { return _emo4x; } set { _emo4x = value; } }
	public float emo4y { get { return _emo4y; } set { _emo4y = value; } }

	/// <summary>
	/// A null reader or an empty record returns early and leaves all fields unchanged. Offsets are
	/// parsed as floats and names as strings.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
			return;
		
		faceillust = reader.GetField<string>(iFaceillust);
		emo1 = reader.GetField<string>(iEmo1);
		emo1x = reader.GetField<float>(iEmo1x);
		emo1y = reader.GetField<float>(iEmo1y);
		emo2 = reader.GetField<string>(iEmo2);
		emo2x = reader.GetField<float>(iEmo2x);
		emo2y = reader.GetField<float>(iEmo2y);
		emo3 = reader.GetField<string>(iEmo3);
		emo3x = reader.GetField<float>(iEmo3x);
		emo3y = reader.GetField<float>(iEmo3y);
		emo4 = reader.GetField<string>(iEmo4);
		emo4x = reader.GetField<float>(iEmo4x);
		emo4y = reader.GetField<float>(iEmo4y);
	}
	
	/// <summary>
	/// The index numbering mirrors the constants; for example, 5 returns emo2x boxed as a float.
	/// Anything outside 0 to 12 returns null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0: return faceillust;
			case 1: return emo1;
			case 2: return emo1x;
			case 3: return emo1y;
			case 4: return emo2;
			case 5: return emo2x;
			case 6: return emo2y;
			case 7: return emo3;
			case 8: return emo3x;
			case 9: return emo3y;
			case 10: return emo4;
			case 11: return emo4x;
			case 12: return emo4y;
		}
		return null;
	}

	/// <summary>
	/// Overwrites every field of other with this row's values, including all four expression names
	/// and their offsets.
	/// </summary>
	public void CopyTo(FaceData other)
	{
		other.faceillust = this.faceillust;
		other.emo1 = this.emo1;
		other.emo1x = this.emo1x;
		other.emo1y = this.emo1y;
		other.emo2 = this.emo2;
		other.emo2x = this.emo2x;
		other.emo2y = this.emo2y;
		other.emo3 = this.emo3;
		other.emo3x = this.emo3x;
		other.emo3y = this.emo3y;
		other.emo4 = this.emo4;
		other.emo4x = this.emo4x;
		other.emo4y = this.emo4y;
	}
}
