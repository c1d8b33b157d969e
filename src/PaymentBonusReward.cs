/*
 * Holds one row of a payment bonus reward table as a Unity-serializable object with seven columns.
 * ReadData loads them from a CSV record by position. GetValueAtIndex returns them by that position
 * for column searches. CopyTo moves them onto another instance. The i-constants are the shared
 * position map.
 */
using pumpkin.db;
using pumpkin.db.ex;
using System;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class PaymentBonusReward
{
	/// <summary>
	/// Positions 0 to 6. For example, iRewardId is 6, so CSV column 6 is read into rewardId and
	/// GetValueAtIndex(6) returns it.
	/// </summary>
	public const byte iPopupId = 0; 
	public const byte iEventNum = 1; 
	public const byte iRewardNum = 2; 
	public const byte iRewardTitle = 3; 
	public const byte iRewardConditionType = 4; 
	public const byte iRewardConditionCount = 5; 
	public const byte iRewardId = 6; 

	[SerializeField]
	private int _popupId;
	[SerializeField]
	private int _eventNum;
	/// <summary>
	/// The byte columns rewardNum and rewardConditionType must hold 0 to 255. rewardConditionCount
	/// is an int.
	/// </summary>
	[SerializeField]
	private byte _rewardNum;
	[SerializeField]
	private string _rewardTitle;
	[SerializeField]
	private byte _rewardConditionType;
	[SerializeField]
	private int _rewardConditionCount;
	[SerializeField]
	private int _rewardId;


	public int popupId {
		get {
			return _popupId;
		}
		set {
			_popupId = value;
		}
	}
	public int eventNum {
		get {
			return _eventNum;
		}
		set {
			_eventNum = value;
		}
	}
	public byte rewardNum {
		get {
			return _rewardNum;
		}
		set {
			_rewardNum = value;
		}
	}
	public string rewardTitle {
		get {
			return _rewardTitle;
		}
		set {
			_rewardTitle = value;
		}
	}
	public byte rewardConditionType {
		get {
			return _rewardConditionType;
		}
		set {
			_rewardConditionType = value;
		}
	}
	public int rewardConditionCount {
		get {
			return _rewardConditionCount;
		}
		set {
			_rewardConditionCount = value;
		}
	}
	public int rewardId {
		get {
			return _rewardId;
		}
		set {
			_rewardId = value;
		}
	}



	/// <summary>
	/// Returns without changes for a null reader or an empty record. Otherwise it reads each column
	/// with its field's type, in order.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null) return;
		if(reader.IsRecordEmpty()) return;
		this.popupId = reader.GetField<int>(0);
		this.eventNum = reader.GetField<int>(1);
		this.rewardNum = reader.GetField<byte>(2);
		this.rewardTitle = reader.GetField<string>(3);
		this.rewardConditionType = reader.GetField<byte>(4);
		this.rewardConditionCount = reader.GetField<int>(5);
		this.rewardId = reader.GetField<int>(6);
	}

    /// <summary>
    /// Boxes the value, and returns null for an index outside 0 to 6 or an unset rewardTitle.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch (index) {
			case 0: return this.popupId;
			case 1: return this.eventNum;
			case 2: return this.rewardNum;
			case 3: return this.rewardTitle;
			case 4: return this.rewardConditionType;
			case 5: return this.rewardConditionCount;
			case 6: return this.rewardId;
			default: return null;
        }
    }


	/// <summary>
	/// Copies all seven values onto an existing instance, sharing the title string by reference.
	/// </summary>
	public void CopyTo(PaymentBonusReward other)
	{
		other.popupId = this.popupId;
		other.eventNum = this.eventNum;
		other.rewardNum = this.rewardNum;
		other.rewardTitle = this.rewardTitle;
		other.rewardConditionType = this.rewardConditionType;
		other.rewardConditionCount = this.rewardConditionCount;
		other.rewardId = this.rewardId;
	}
}
