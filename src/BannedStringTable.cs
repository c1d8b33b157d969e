/*
 * Holds one row of the banned string table: an int id, the text and a byte chat value. ReadData
 * fills it from a CSV record in column order 0–2. GetValueAtIndex returns those columns boxed by
 * the same numbers, and CopyTo copies all three into another instance.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class BannedStringTable
{
   #region Member Variables
   public const byte iId		= 0;
   public const byte iText		= 1;
   public const byte iChat		= 2;
   

   [SerializeField]
   private int _id;

   [SerializeField]
   private string _text;

   [SerializeField]
   private byte _chat;

   #endregion

   #region Properties

   public int id
   {
	get
	{
		return _id;
	}
	set
	{
		_id = value;
	}
   }

   public string text
   {
	get
	{
		return _text;
	}
	set
	{
		_text = value;
	}
   }

   public byte chat
   {
	get
	{
		return _chat;
	}
	set
	{
		_chat = value;
	}
   }

   #endregion

   #region Public Methods
	public void ReadData(CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty()) return;
		id = reader.GetField<int>(0);
		text = reader.GetField<string>(1);
		// chat is a byte, so this cell must hold a value from 0 to 255.
		chat = reader.GetField<byte>(2);
	}
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return id; 
		case 1:
			return text; 
		case 2:
			return chat; 
		}
		return null;
	}
	public void CopyTo(BannedStringTable other)
	{
		other.id = id;
		other.text = text;
		other.chat = chat;
	}
   #endregion
}
