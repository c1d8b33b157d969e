/*
 * Represents one row of a table keyed by creatureId. The row holds a grade and level, a second
 * creature id, a passive value, a gold amount, and up to three monster id and count pairs.
 * ReadData reads the twelve CSV columns in order, GetValueAtIndex returns them by the same indexes
 * the constants name, and CopyTo copies each field. Adding a column therefore means updating the
 * constants and all three methods together.
 */
using UnityEngine;
using CsvHelper;
using System;

[Serializable]
public class CreatureRebirth
{
    public const byte iCreatureId = 0;
    public const byte iGrade = 1;
    public const byte iLevel = 2;
    public const byte iCreatureId2 = 3;
    public const byte iPassive = 4;
    public const byte iGold = 5;
    public const byte iMonsterId1 = 6;
    public const byte iMonsterCount1 = 7;
    public const byte iMonsterId2 = 8;
    public const byte iMonsterCount2 = 9;
    public const byte iMonsterId3 = 10;
    public const byte iMonsterCount3 = 11;
    [SerializeField]
	private int _creatureId;
	public int creatureId
	{
		get { return this._creatureId; }
		set { this._creatureId = value; }
	}
    [SerializeField]
	private byte _grade;
	public byte grade
	{
		get { return this._grade; }
		set { this._grade = value; }
	}
    [SerializeField]
	private int _level;
	public int level
	{
		get { return this._level; }
		set { this._level = value; }
	}
    [SerializeField]
	private int _creatureId2;
	public int creatureId2
	{
		get { return this._creatureId2; }
		set { this._creatureId2 = value; }
	}
    [SerializeField]
	private byte _passive;
	public byte passive
	{
		get { return this._passive; }
		set { this._passive = value; }
	}
    [SerializeField]
	private int _gold;
	public int gold
	{
		get { return this._gold; }
		set { this._gold = value; }
	}
    [SerializeField]
	private int _monsterId1;
	public int monsterId1
	{
		get { return this._monsterId1; }
		set { this._monsterId1 = value; }
	}
    [SerializeField]
	private byte _monsterCount1;
	public byte monsterCount1
	{
		get { return this._monsterCount1; }
		set { this._monsterCount1 = value; }
	}
    [SerializeField]
	private int _monsterId2;
	public int monsterId2
	{
		get { return this._monsterId2; }
		set { this._monsterId2 = value; }
	}
    [SerializeField]
	private byte _monsterCount2;
	public byte monsterCount2
	{
		get { return this._monsterCount2; }
		set { this._monsterCount2 = value; }
	}
    [SerializeField]
	private int _monsterId3;
	public int monsterId3
	{
		get { return this._monsterId3; }
		set { this._monsterId3 = value; }
	}
    [SerializeField]
	private byte _monsterCount3;
	public byte monsterCount3
	{
		get { return this._monsterCount3; }
		set { this._monsterCount3 = value; }
	}
    public void ReadData(CsvReader reader)
    {
        // A null reader or an empty record returns before any assignment, leaving the previous
        // values in place.
        if (reader == null || reader.IsRecordEmpty()) return;
        
		// The five id columns 0, 3, 6, 8 and 10 go through DataFunc.ConvertHexU32. The counts,
		// grade and passive are typed as byte and must lie in 0 to 255.
		creatureId = DataFunc.ConvertHexU32(reader.GetField(0));
		grade = reader.GetField<byte>(1);
		level = reader.GetField<int>(2);
		creatureId2 = DataFunc.ConvertHexU32(reader.GetField(3));
		passive = reader.GetField<byte>(4);
		gold = reader.GetField<int>(5);
		// Each monster id is followed by its count in the next column, so the pairs occupy columns
		// 6 and 7, 8 and 9, and 10 and 11.
		monsterId1 = DataFunc.ConvertHexU32(reader.GetField(6));
		monsterCount1 = reader.GetField<byte>(7);
		monsterId2 = DataFunc.ConvertHexU32(reader.GetField(8));
		monsterCount2 = reader.GetField<byte>(9);
		monsterId3 = DataFunc.ConvertHexU32(reader.GetField(10));
		monsterCount3 = reader.GetField<byte>(11);
    }
    

    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
			case 0:
				return creatureId;
			case 1:
				return grade;
			case 2:
				return level;
			case 3:
				return creatureId2;
			case 4:
				return passive;
			case 5:
				return gold;
			case 6:
				return monsterId1;
			case 7:
				return monsterCount1;
			case 8:
				return monsterId2;
			case 9:
				return monsterCount2;
			case 10:
				return monsterId3;
			case 11:
				return monsterCount3;
            // Indexes outside 0 to 11 return null.
            default:
                return null;
        }
    }
    
    /// <summary>
    /// The target other is written field by field and must already exist, since a null target
    /// throws on the first assignment.
    /// </summary>
    public void CopyTo(CreatureRebirth other)
    {
		other.creatureId = this.creatureId;
		other.grade = this.grade;
		other.level = this.level;
		other.creatureId2 = this.creatureId2;
		other.passive = this.passive;
		other.gold = this.gold;
		other.monsterId1 = this.monsterId1;
		other.monsterCount1 = this.monsterCount1;
		other.monsterId2 = this.monsterId2;
		other.monsterCount2 = this.monsterCount2;
		other.monsterId3 = this.monsterId3;
		other.monsterCount3 = this.monsterCount3;
    }
}
