/*
 * Holds one row of the honor reward table. ReadData fills it from a CSV record by the column-index
 * constants. GetValueAtIndex maps the same constants back to boxed values, so a manager can search
 * any column generically. CopyTo copies every column into another instance. The private fields are
 * serialized so that Unity can store rows inside a manager asset.
 */
using UnityEngine;
using System;
using CsvHelper;

[Serializable]
public class HonorReward
{
    /// <summary>
    /// Each constant is both the CSV column position that ReadData reads and the index that
    /// GetValueAtIndex switches on, so changing one moves both.
    /// </summary>
    public const byte iResultType = 0;   public const byte iRewardItemId = 1;   public const byte iRewardItemCount = 2;   public const byte iRewardEnegy = 3;   public const byte iRewardCash = 4;   public const byte iRewardGold = 5;   public const byte iRewardManastone = 6;

    [SerializeField]
    private byte _resultType;   [SerializeField]
    private int _rewardItemId;   [SerializeField]
    private int _rewardItemCount;   [SerializeField]
    private int _rewardEnegy;   [SerializeField]
    private int _rewardCash;   [SerializeField]
    private int _rewardGold;   [SerializeField]
    private int _rewardManastone;
    
    public byte resultType { get { return _resultType; } set { _resultType = value; } }    public int rewardItemId { get { return _rewardItemId; } set { _rewardItemId = value; } }    public int rewardItemCount { get { return _rewardItemCount; } set { _rewardItemCount = value; } }    public int rewardEnegy { get { return _rewardEnegy; } set { _rewardEnegy = value; } }    public int rewardCash { get { return _rewardCash; } set { _rewardCash = value; } }    public int rewardGold { get { return _rewardGold; } set { _rewardGold = value; } }    public int rewardManastone { get { return _rewardManastone; } set { _rewardManastone = value; } }
    
    public void ReadData( CsvReader reader )
    {
        // A null reader or an empty record leaves every current value untouched.
        if( reader == null || reader.IsRecordEmpty() )
        {
            return;
        }

        // rewardItemId goes through DataFunc.ConvertHexU32 on the raw field text; every other
        // column uses a typed GetField read.
        resultType = (byte)reader.GetField<byte>(iResultType);        rewardItemId = DataFunc.ConvertHexU32(reader.GetField(iRewardItemId));        rewardItemCount = (int)reader.GetField<int>(iRewardItemCount);        rewardEnegy = (int)reader.GetField<int>(iRewardEnegy);        rewardCash = (int)reader.GetField<int>(iRewardCash);        rewardGold = (int)reader.GetField<int>(iRewardGold);        rewardManastone = (int)reader.GetField<int>(iRewardManastone);
    }
	
	public object GetValueAtIndex( int index )
	{
		switch( index )
		{
			// Values come back boxed, so callers compare them by their string forms rather than by
			// reference.
			case iResultType : return resultType;            case iRewardItemId : return rewardItemId;            case iRewardItemCount : return rewardItemCount;            case iRewardEnegy : return rewardEnegy;            case iRewardCash : return rewardCash;            case iRewardGold : return rewardGold;            case iRewardManastone : return rewardManastone;
			// Any index outside 0 to 6 gives null.
			default : return null;
		}
	}
	
	/// <summary>
	/// other must already exist; every column here is a value type, so the copy shares nothing with
	/// the source.
	/// </summary>
	public void CopyTo( HonorReward other )
	{
		other.resultType = resultType;		other.rewardItemId = rewardItemId;		other.rewardItemCount = rewardItemCount;		other.rewardEnegy = rewardEnegy;		other.rewardCash = rewardCash;		other.rewardGold = rewardGold;		other.rewardManastone = rewardManastone;	
	}
}
