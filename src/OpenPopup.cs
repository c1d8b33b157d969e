/*
 * One row of the OpenPopup table with seven columns. ReadData fills it from a CSV record,
 * GetValueAtIndex reads it by column number, and CopyTo duplicates it. The i constants give each
 * column's number, which matches both the ReadData field index and the switch case.
 */
using UnityEngine;

[System.Serializable]
public class OpenPopup
{
	public const byte iPopupCondition = 0;
	public const byte iPopupTag = 1;
	public const byte iPopupTitle = 2;
	public const byte iPopupIcon = 3;
	public const byte iPopupDisc = 4;
	public const byte iPopupMove = 5;
	public const byte iPlace = 6;
	
	[SerializeField]
	private int _popupCondition;
	[SerializeField]
	private byte _popupTag;
	[SerializeField]
	private int _popupTitle;
	[SerializeField]
	private string _popupIcon;
	[SerializeField]
	private int _popupDisc;
	[SerializeField]
	private int _popupMove;
	[SerializeField]
	private int _place;
	
	#region Properties
	public int popupCondition
	{
		set{ _popupCondition = value; }
		get{ return _popupCondition; }
	}

	public byte popupTag
	{
		set{ _popupTag = value; }
		get{ return _popupTag; }
	}

	public int popupTitle
	{
		set{ _popupTitle = value; }
		get{ return _popupTitle; }
	}

	public string popupIcon
	{
		set{ _popupIcon = value; }
		get{ return _popupIcon; }
	}

	public int popupDisc
	{
		set{ _popupDisc = value; }
		get{ return _popupDisc; }
	}

	public int popupMove
	{
		set{ _popupMove = value; }
		get{ return _popupMove; }
	}

	public int place
	{
		set{ _place = value; }
		get{ return _place; }
	}

	#endregion
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// Returns early on a null reader or an empty record, leaving the earlier values in place.
		if(reader == null || reader.IsRecordEmpty()) return;
		
		popupCondition = reader.GetField<int>(0);
		popupTag = reader.GetField<byte>(1);
		popupTitle = reader.GetField<int>(2);
		popupIcon = reader.GetField<string>(3);
		popupDisc = reader.GetField<int>(4);
		popupMove = reader.GetField<int>(5);
		// place is the one column taken from raw text through DataFunc.ConvertHexU32; the others
		// use typed GetField conversion.
		place = DataFunc.ConvertHexU32(reader.GetField(6));
	}
	
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0:
				return popupCondition;

			case 1:
				return popupTag;

			case 2:
				return popupTitle;

			case 3:
				return popupIcon;

			case 4:
				return popupDisc;

			case 5:
				return popupMove;

			case 6:
				return place;

		}
		
		// Any index outside 0 to 6 returns null rather than throwing.
		return null;
	}

	public void CopyTo(OpenPopup other)
	{
		other.popupCondition = popupCondition;
		other.popupTag = popupTag;
		other.popupTitle = popupTitle;
		// popupIcon is a string, so the reference is shared; strings are immutable, so a later
		// change to one row doesn't affect the other.
		other.popupIcon = popupIcon;
		other.popupDisc = popupDisc;
		other.popupMove = popupMove;
		other.place = place;
	}

}
