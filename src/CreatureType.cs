/*
 * Represents one row keyed by a creatureType byte, with melee, range and magic attack floats.
 * ReadData reads the four CSV columns in order, GetValueAtIndex exposes them by the index
 * constants (the first is named iiCreatureType), and CopyTo copies them.
 */
using UnityEngine;
using CsvHelper;
using System;

[Serializable]
public class CreatureType
{
    public const byte iiCreatureType = 0;
    public const byte iMeleeAttack = 1;
    public const byte iRangeAttack = 2;
    public const byte iMagicAttack = 3;
    [SerializeField]
	private byte _creatureType;
	public byte creatureType
	{
		get { return this._creatureType; }
		set { this._creatureType = value; }
	}
    [SerializeField]
	private float _meleeAttack;
	public float meleeAttack
	{
		get { return this._meleeAttack; }
		set { this._meleeAttack = value; }
	}
    [SerializeField]
	private float _rangeAttack;
	public float rangeAttack
	{
		get { return this._rangeAttack; }
		set { this._rangeAttack = value; }
	}
    [SerializeField]
	private float _magicAttack;
	public float magicAttack
	{
		get { return this._magicAttack; }
		set { this._magicAttack = value; }
	}
    public void ReadData(CsvReader reader)
    {
        if (reader == null || reader.IsRecordEmpty()) return;
        
		// The key here is read directly as a byte with no DataFunc conversion, so its values must
		// be 0 to 255.
		creatureType = reader.GetField<byte>(0);
		meleeAttack = reader.GetField<float>(1);
		rangeAttack = reader.GetField<float>(2);
		magicAttack = reader.GetField<float>(3);
    }
    

    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
			case 0:
				return creatureType;
			case 1:
				return meleeAttack;
			case 2:
				return rangeAttack;
			case 3:
				return magicAttack;
            // Any other index returns null.
            default:
                return null;
        }
    }
    
    public void CopyTo(CreatureType other)
    {
		other.creatureType = this.creatureType;
		other.meleeAttack = this.meleeAttack;
		other.rangeAttack = this.rangeAttack;
		other.magicAttack = this.magicAttack;
    }
}
