/*
 * Holds one row of a package pop-up table as a Unity-serializable object with sixteen columns: two
 * int ids, six byte values and eight strings. ReadData fills them from a CSV record by position.
 * GetValueAtIndex returns them by that same position for column-based searches. CopyTo writes
 * every value onto another instance. The i-constants are the shared position map, so adding or
 * moving a column means changing the constants, ReadData, the switch and CopyTo together.
 */
using pumpkin.db;
using pumpkin.db.ex;
using System;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class PackagePopUpTable
{
	/// <summary>
	/// Position map from 0 to 15. For example, iPopupType is 3, so CSV column 3 lands in popupType
	/// and GetValueAtIndex(3) returns it.
	/// </summary>
	public const byte iPopupId = 0; 
	public const byte iPackagegroupId = 1; 
	public const byte iPackageOrder = 2; 
	public const byte iPopupType = 3; 
	public const byte iPurchaselimitCheck = 4; 
	public const byte iPackagegroupPurchaselimit = 5; 
	public const byte iPackageproductPurchaselimit = 6; 
	public const byte iEventButton = 7; 
	public const byte iEventButtonIcon = 8; 
	public const byte iPackagegroupColor = 9; 
	public const byte iPackagegroupImage = 10; 
	public const byte iPopupTite = 11; 
	public const byte iPopupDes01 = 12; 
	public const byte iPopupDes02 = 13; 
	public const byte iPopupDes03 = 14; 
	public const byte iEventButtonTitle = 15; 

	/// <summary>
	/// Private storage that Unity serializes with the asset. Each property below reads or writes
	/// its field with no validation.
	/// </summary>
	[SerializeField]
	private int _popupId;
	[SerializeField]
	private int _packagegroupId;
	/// <summary>
	/// Byte-typed columns can only hold 0 to 255, so the CSV cells feeding them must stay in that
	/// range to convert.
	/// </summary>
	[SerializeField]
	private byte _packageOrder;
	[SerializeField]
	private byte _popupType;
	[SerializeField]
	private byte _purchaselimitCheck;
	[SerializeField]
	private byte _packagegroupPurchaselimit;
	[SerializeField]
	private byte _packageproductPurchaselimit;
	[SerializeField]
	private byte _eventButton;
	/// <summary>
	/// String columns are null on a fresh row that ReadData never filled. Callers that call
	/// ToString on GetValueAtIndex results must allow for that.
	/// </summary>
	[SerializeField]
	private string _eventButtonIcon;
	[SerializeField]
	private string _packagegroupColor;
	[SerializeField]
	private string _packagegroupImage;
	[SerializeField]
	private string _popupTite;
	[SerializeField]
	private string _popupDes01;
	[SerializeField]
	private string _popupDes02;
	[SerializeField]
	private string _popupDes03;
	[SerializeField]
	private string _eventButtonTitle;


	public int popupId {
		get {
			return _popupId;
		}
		set {
			_popupId = value;
		}
	}
	public int packagegroupId {
		get {
			return _packagegroupId;
		}
		set {
			_packagegroupId = value;
		}
	}
	public byte packageOrder {
		get {
			return _packageOrder;
		}
		set {
			_packageOrder = value;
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
	public byte purchaselimitCheck {
		get {
			return _purchaselimitCheck;
		}
		set {
			_purchaselimitCheck = value;
		}
	}
	public byte packagegroupPurchaselimit {
		get {
			return _packagegroupPurchaselimit;
		}
		set {
			_packagegroupPurchaselimit = value;
		}
	}
	public byte packageproductPurchaselimit {
		get {
			return _packageproductPurchaselimit;
		}
		set {
			_packageproductPurchaselimit = value;
		}
	}
	public byte eventButton {
		get {
			return _eventButton;
		}
		set {
			_eventButton = value;
		}
	}
	public string eventButtonIcon {
		get {
			return _eventButtonIcon;
		}
		set {
			_eventButtonIcon = value;
		}
	}
	public string packagegroupColor {
		get {
			return _packagegroupColor;
		}
		set {
			_packagegroupColor = value;
		}
	}
	public string packagegroupImage {
		get {
			return _packagegroupImage;
		}
		set {
			_packagegroupImage = value;
		}
	}
	public string popupTite {
		get {
			return _popupTite;
		}
		set {
			_popupTite = value;
		}
	}
	public string popupDes01 {
		get {
			return _popupDes01;
		}
		set {
			_popupDes01 = value;
		}
	}
	public string popupDes02 {
		get {
			return _popupDes02;
		}
		set {
			_popupDes02 = value;
		}
	}
	public string popupDes03 {
		get {
			return _popupDes03;
		}
		set {
			_popupDes03 = value;
		}
	}
	public string eventButtonTitle {
		get {
			return _eventButtonTitle;
		}
		set {
			_eventButtonTitle = value;
		}
	}



	/// <summary>
	/// A null reader or an empty record returns without touching any property. Otherwise every cell
	/// is read in column order, with the type of its backing field.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null) return;
		if(reader.IsRecordEmpty()) return;
		// Columns 0 and 1 are ints, 2 to 7 are bytes, and the rest are strings. If a typed read
		// throws, properties assigned earlier in this method keep their new values.
		this.popupId = reader.GetField<int>(0);
		this.packagegroupId = reader.GetField<int>(1);
		this.packageOrder = reader.GetField<byte>(2);
		this.popupType = reader.GetField<byte>(3);
		this.purchaselimitCheck = reader.GetField<byte>(4);
		this.packagegroupPurchaselimit = reader.GetField<byte>(5);
		this.packageproductPurchaselimit = reader.GetField<byte>(6);
		this.eventButton = reader.GetField<byte>(7);
		// Columns 8 to 15 are taken as text without type conversion.
		this.eventButtonIcon = reader.GetField<string>(8);
		this.packagegroupColor = reader.GetField<string>(9);
		this.packagegroupImage = reader.GetField<string>(10);
		this.popupTite = reader.GetField<string>(11);
		this.popupDes01 = reader.GetField<string>(12);
		this.popupDes02 = reader.GetField<string>(13);
		this.popupDes03 = reader.GetField<string>(14);
		this.eventButtonTitle = reader.GetField<string>(15);
	}

    /// <summary>
    /// Value-type columns come back boxed. For example, GetValueAtIndex(2) returns packageOrder as
    /// a boxed byte. An index of 16 or any negative index returns null.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch (index) {
			case 0: return this.popupId;
			case 1: return this.packagegroupId;
			case 2: return this.packageOrder;
			case 3: return this.popupType;
			case 4: return this.purchaselimitCheck;
			case 5: return this.packagegroupPurchaselimit;
			case 6: return this.packageproductPurchaselimit;
			case 7: return this.eventButton;
			case 8: return this.eventButtonIcon;
			case 9: return this.packagegroupColor;
			case 10: return this.packagegroupImage;
			case 11: return this.popupTite;
			case 12: return this.popupDes01;
			case 13: return this.popupDes02;
			case 14: return this.popupDes03;
			case 15: return this.eventButtonTitle;
			default: return null;
        }
    }


	/// <summary>
	/// Copies all sixteen values, and other must already exist. The eight strings are shared by
	/// reference, which is safe to do because strings are immutable.
	/// </summary>
	public void CopyTo(PackagePopUpTable other)
	{
		other.popupId = this.popupId;
		other.packagegroupId = this.packagegroupId;
		other.packageOrder = this.packageOrder;
		other.popupType = this.popupType;
		other.purchaselimitCheck = this.purchaselimitCheck;
		other.packagegroupPurchaselimit = this.packagegroupPurchaselimit;
		other.packageproductPurchaselimit = this.packageproductPurchaselimit;
		other.eventButton = this.eventButton;
		other.eventButtonIcon = this.eventButtonIcon;
		other.packagegroupColor = this.packagegroupColor;
		other.packagegroupImage = this.packagegroupImage;
		other.popupTite = this.popupTite;
		other.popupDes01 = this.popupDes01;
		other.popupDes02 = this.popupDes02;
		other.popupDes03 = this.popupDes03;
		other.eventButtonTitle = this.eventButtonTitle;
	}
}
