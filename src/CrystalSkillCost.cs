/*
 * Represents one row of crystal skill costs keyed by level, with three int cost columns. ReadData
 * reads all four columns as int in order, GetValueAtIndex returns them by the index constants, and
 * CopyTo copies them into another instance.
 */
using UnityEngine;
using CsvHelper;
using System;

[Serializable]
public class CrystalSkillCost
{
    public const byte iLevel = 0;
    public const byte iCrsCost1 = 1;
    public const byte iCrsCost2 = 2;
    public const byte iCrsCost3 = 3;
    [SerializeField]
	private int _level;
	public int level
	{
		get { return this._level; }
		set { this._level = value; }
	}
    [SerializeField]
	private int _crsCost1;
	public int crsCost1
	{
		get { return this._crsCost1; }
		set { this._crsCost1 = value; }
	}
    [SerializeField]
	private int _crsCost2;
	public int crsCost2
	{
		get { return this._crsCost2; }
		set { this._crsCost2 = value; }
	}
    [SerializeField]
	private int _crsCost3;
	public int crsCost3
	{
		get { return this._crsCost3; }
		set { this._crsCost3 = value; }
	}
    public void ReadData(CsvReader reader)
    {
        // A null reader or an empty record returns early and leaves the row's previous values.
        if (reader == null || reader.IsRecordEmpty()) return;
        
		level = reader.GetField<int>(0);
		crsCost1 = reader.GetField<int>(1);
		crsCost2 = reader.GetField<int>(2);
		crsCost3 = reader.GetField<int>(3);
    }
    

    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
			case 0:
				return level;
			case 1:
				return crsCost1;
			case 2:
				return crsCost2;
			case 3:
				return crsCost3;
            // Indexes outside 0 to 3 give null.
            default:
                return null;
        }
    }
    
    public void CopyTo(CrystalSkillCost other)
    {
		other.level = this.level;
		other.crsCost1 = this.crsCost1;
		other.crsCost2 = this.crsCost2;
		other.crsCost3 = this.crsCost3;
    }
}
