/*
 * Holds one row for an equipment selection list: its list id, a type byte and three text fields.
 * ReadData fills it from a CSV record, and GetValueAtIndex exposes each value by column number for
 * generic lookups. CopyTo overwrites another instance.
 */
using UnityEngine;
using System;

[System.Serializable]
public class EquipSelectData
{
	#region Field Index
	public const byte iEquipListId = 0;
	public const byte iEquipSelectType = 1;
	public const byte iIconImage = 2;
	public const byte iTitle = 3;
	public const byte iDesc = 4;
	#endregion
	#region Serialized Fields
	[SerializeField] private int _equipListId;
	[SerializeField] private byte _equipSelectType;
	[SerializeField] private string _iconImage;
	[SerializeField] private string _title;
	[SerializeField] private string _desc;
	#endregion

	#region Unserialized Properties
	public int equipListId
	{
		get {
			return _equipListId;
		}
		set {
			_equipListId = value;
		}
	}

	public byte equipSelectType
	{
		get {
			return _equipSelectType;
		}
		set {
			_equipSelectType = value;
		}
	}

	public string iconImage
	{
		get {
			return _iconImage;
		}
		set {
			_iconImage = value;
		}
	}

	public string title
	{
		get {
			return _title;
		}
		set {
			_title = value;
		}
	}

	public string desc
	{
		get {
			return _desc;
		}
		set {
			_desc = value;
		}
	}

	#endregion

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record leaves the row unchanged.
		if (reader == null || reader.IsRecordEmpty())
			return;

		equipListId = reader.GetField<int>(iEquipListId);
		equipSelectType = reader.GetField<byte>(iEquipSelectType);
		// The three text columns need no conversion and are stored as read.
		iconImage = reader.GetField<string>(iIconImage);
		title = reader.GetField<string>(iTitle);
		desc = reader.GetField<string>(iDesc);
	}


	/// <summary>
	/// Indices 0 to 4 map to the columns above; any other index returns null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
			case iEquipListId: return equipListId;
			case iEquipSelectType: return equipSelectType;
			case iIconImage: return iconImage;
			case iTitle: return title;
			case iDesc: return desc;
			default: return null;
		}
	}

	public void CopyTo(EquipSelectData other)
	{
		other.equipListId = equipListId;
		other.equipSelectType = equipSelectType;
		// Strings are immutable, so both rows sharing these references cannot affect each other.
		other.iconImage = iconImage;
		other.title = title;
		other.desc = desc;
	}

}
