/*
 * Holds one row of a payment bonus pop-up table as a Unity-serializable object with eleven
 * columns: two ints, three bytes and six strings. ReadData loads them from a CSV record by
 * position. GetValueAtIndex returns them by the same position so lookups can search any column.
 * CopyTo transfers all of them to another instance. The i-constants fix those positions for both
 * directions.
 */
using pumpkin.db;
using pumpkin.db.ex;
using System;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class PaymentBonusPopup
{
	/// <summary>
	/// Position map from 0 to 10. For example, iPopupText01 is 8, so CSV column 8 fills popupText01
	/// and GetValueAtIndex(8) returns it.
	/// </summary>
	public const byte iPopupId = 0; 
	public const byte iEventNum = 1; 
	public const byte iPopupType = 2; 
	public const byte iPopupOpenType = 3; 
	public const byte iPopupSellDate = 4; 
	public const byte iRewardImage = 5; 
	public const byte iIconTitle = 6; 
	public const byte iIconImage = 7; 
	public const byte iPopupText01 = 8; 
	public const byte iPopupText02 = 9; 
	public const byte iPopupText03 = 10; 

	[SerializeField]
	private int _popupId;
	[SerializeField]
	private int _eventNum;
	[SerializeField]
	private byte _popupType;
	[SerializeField]
	private byte _popupOpenType;
	/// <summary>
	/// Typed as a byte, so its column must hold a whole number from 0 to 255.
	/// </summary>
	[SerializeField]
	private byte _popupSellDate;
	[SerializeField]
	private string _rewardImage;
	[SerializeField]
	private string _iconTitle;
	[SerializeField]
	private string _iconImage;
	[SerializeField]
	private string _popupText01;
	[SerializeField]
	private string _popupText02;
	[SerializeField]
	private string _popupText03;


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
	public byte popupType {
		get {
			return _popupType;
		}
		set {
			_popupType = value;
		}
	}
	public byte popupOpenType {
		get {
			return _popupOpenType;
		}
		set {
			_popupOpenType = value;
		}
	}
	public byte popupSellDate {
		get {
			return _popupSellDate;
		}
		set {
			_popupSellDate = value;
		}
	}
	public string rewardImage {
		get {
			return _rewardImage;
		}
		set {
			_rewardImage = value;
		}
	}
	public string iconTitle {
		get {
			return _iconTitle;
		}
		set {
			_iconTitle = value;
		}
	}
	public string iconImage {
		get {
			return _iconImage;
		}
		set {
			_iconImage = value;
		}
	}
	public string popupText01 {
		get {
			return _popupText01;
		}
		set {
			_popupText01 = value;
		}
	}
	public string popupText02 {
		get {
			return _popupText02;
		}
		set {
			_popupText02 = value;
		}
	}
	public string popupText03 {
		get {
			return _popupText03;
		}
		set {
			_popupText03 = value;
		}
	}



	/// <summary>
	/// Leaves the object unchanged when the reader is null or the record is empty. Otherwise it
	/// reads columns 0 to 10 in order, with each field's own type.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null) return;
		if(reader.IsRecordEmpty()) return;
		this.popupId = reader.GetField<int>(0);
		this.eventNum = reader.GetField<int>(1);
		this.popupType = reader.GetField<byte>(2);
		this.popupOpenType = reader.GetField<byte>(3);
		this.popupSellDate = reader.GetField<byte>(4);
		// From here on, the columns are strings taken as text with no conversion.
		this.rewardImage = reader.GetField<string>(5);
		this.iconTitle = reader.GetField<string>(6);
		this.iconImage = reader.GetField<string>(7);
		this.popupText01 = reader.GetField<string>(8);
		this.popupText02 = reader.GetField<string>(9);
		this.popupText03 = reader.GetField<string>(10);
	}

    /// <summary>
    /// Returns boxed values, or null for any index outside 0 to 10. A string column that was never
    /// filled also returns null.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch (index) {
			case 0: return this.popupId;
			case 1: return this.eventNum;
			case 2: return this.popupType;
			case 3: return this.popupOpenType;
			case 4: return this.popupSellDate;
			case 5: return this.rewardImage;
			case 6: return this.iconTitle;
			case 7: return this.iconImage;
			case 8: return this.popupText01;
			case 9: return this.popupText02;
			case 10: return this.popupText03;
			default: return null;
        }
    }


	/// <summary>
	/// Copies all eleven values onto an existing instance. Strings are shared by reference.
	/// </summary>
	public void CopyTo(PaymentBonusPopup other)
	{
		other.popupId = this.popupId;
		other.eventNum = this.eventNum;
		other.popupType = this.popupType;
		other.popupOpenType = this.popupOpenType;
		other.popupSellDate = this.popupSellDate;
		other.rewardImage = this.rewardImage;
		other.iconTitle = this.iconTitle;
		other.iconImage = this.iconImage;
		other.popupText01 = this.popupText01;
		other.popupText02 = this.popupText02;
		other.popupText03 = this.popupText03;
	}
}
