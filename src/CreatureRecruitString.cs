/*
 * Represents one row mapping a creatureId to a recruit text string. ReadData takes column 0
 * through DataFunc.ConvertHexU32 and column 1 as text. GetValueAtIndex returns them at indexes 0
 * and 1, and null otherwise. CopyTo copies both fields.
 */
using UnityEngine;
using CsvHelper;
using System;

[Serializable]
public class CreatureRecruitString
{
    public const byte iCreatureId = 0;
    public const byte iRecruit = 1;
    [SerializeField]
	private int _creatureId;
	public int creatureId
	{
		get { return this._creatureId; }
		set { this._creatureId = value; }
	}
    [SerializeField]
	private string _recruit;
	public string recruit
	{
		get { return this._recruit; }
		set { this._recruit = value; }
	}
    public void ReadData(CsvReader reader)
    {
        if (reader == null || reader.IsRecordEmpty()) return;
        
		creatureId = DataFunc.ConvertHexU32(reader.GetField(0));
		recruit = reader.GetField<string>(1);
    }
    

    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
			case 0:
				return creatureId;
			case 1:
				return recruit;
            default:
                return null;
        }
    }
    
    public void CopyTo(CreatureRecruitString other)
    {
		other.creatureId = this.creatureId;
		other.recruit = this.recruit;
    }
}
