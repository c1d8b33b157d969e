/*
 * Represents one row of a table keyed by cretureId, with float position, rotation and scale
 * values. ReadData fills it from the current CSV record in column order 0 to 3, matching the index
 * constants that GetValueAtIndex and the manager's value searches use, and CopyTo copies all four
 * fields.
 */
using UnityEngine;
using CsvHelper;
using System;

[Serializable]
public class CreaturePositionTable
{
    public const byte iCretureId = 0;
    public const byte iPosition = 1;
    public const byte iRotation = 2;
    public const byte iScale = 3;
    [SerializeField]
	private int _cretureId;
	public int cretureId
	{
		get { return this._cretureId; }
		set { this._cretureId = value; }
	}
    [SerializeField]
	private float _position;
	public float position
	{
		get { return this._position; }
		set { this._position = value; }
	}
    [SerializeField]
	private float _rotation;
	public float rotation
	{
		get { return this._rotation; }
		set { this._rotation = value; }
	}
    [SerializeField]
	private float _scale;
	public float scale
	{
		get { return this._scale; }
		set { this._scale = value; }
	}
    public void ReadData(CsvReader reader)
    {
        // A null reader or an empty record leaves every field untouched, so a fresh row keeps its
        // zero values.
        if (reader == null || reader.IsRecordEmpty()) return;
        
		cretureId = DataFunc.ConvertHexU32(reader.GetField(0));
		position = reader.GetField<float>(1);
		rotation = reader.GetField<float>(2);
		scale = reader.GetField<float>(3);
    }
    

    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
			case 0:
				return cretureId;
			case 1:
				return position;
			case 2:
				return rotation;
			case 3:
				return scale;
            // Any other index returns null.
            default:
                return null;
        }
    }
    
    public void CopyTo(CreaturePositionTable other)
    {
		other.cretureId = this.cretureId;
		other.position = this.position;
		other.rotation = this.rotation;
		other.scale = this.scale;
    }
}
