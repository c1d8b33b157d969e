/*
 * Represents one row of a table keyed by creatureId, with three byte columns. ReadData fills the
 * row from the current CSV record, GetValueAtIndex exposes the same four columns by the index
 * constants for generic lookups, and CopyTo copies them to another instance.
 */
using UnityEngine;
using CsvHelper;
using System;

[Serializable]
public class CreatureHideTable
{
    public const byte iCreatureId = 0;
    public const byte iHerolist = 1;
    public const byte iLoading = 2;
    public const byte iAwakening = 3;
    [SerializeField]
	private int _creatureId;
	public int creatureId
	{
		get { return this._creatureId; }
		set { this._creatureId = value; }
	}
    [SerializeField]
	private byte _herolist;
	public byte herolist
	{
		get { return this._herolist; }
		set { this._herolist = value; }
	}
    [SerializeField]
	private byte _loading;
	public byte loading
	{
		get { return this._loading; }
		set { this._loading = value; }
	}
    [SerializeField]
	private byte _awakening;
	public byte awakening
	{
		get { return this._awakening; }
		set { this._awakening = value; }
	}
    public void ReadData(CsvReader reader)
    {
        if (reader == null || reader.IsRecordEmpty()) return;
        
		// Only the id column goes through DataFunc.ConvertHexU32. The byte columns use typed
		// GetField, so their cells must fit in 0 to 255.
		creatureId = DataFunc.ConvertHexU32(reader.GetField(0));
		herolist = reader.GetField<byte>(1);
		loading = reader.GetField<byte>(2);
		awakening = reader.GetField<byte>(3);
    }
    

    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
			case 0:
				return creatureId;
			case 1:
				return herolist;
			case 2:
				return loading;
			case 3:
				return awakening;
            // Indexes outside 0 to 3 yield null.
            default:
                return null;
        }
    }
    
    public void CopyTo(CreatureHideTable other)
    {
		other.creatureId = this.creatureId;
		other.herolist = this.herolist;
		other.loading = this.loading;
		other.awakening = this.awakening;
    }
}
