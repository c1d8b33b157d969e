/*
 * Defines a banned-string row type and a ScriptableObject table that holds an array of those rows.
 * The table is loaded lazily from an asset bundle the first time instance is read. Every static
 * lookup goes through instance, so any lookup can trigger that load. Lookups scan the rows and
 * compare field values by their ToString text. The row array can be saved to a cache entry as JSON
 * and restored from it, and a restore replaces the rows that were loaded.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class BannedStringTableChinese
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
	public void CopyTo(BannedStringTableChinese other)
	{
		other.id = id;
		other.text = text;
		other.chat = chat;
	}
   #endregion
}


public class BannedStringTableChineseManager : ScriptableObject
{
   #region Member Variables

   /// <summary>
   /// Set by LoadInstance. It stays null until a load succeeds, so each access retries the load
   /// while it is null.
   /// </summary>
   private static BannedStringTableChineseManager _instance;

   [SerializeField]
   private BannedStringTableChinese[] _data = new BannedStringTableChinese[0];
   #endregion

   #region Properties

   public BannedStringTableChinese[] data
   {
	get
	{
		return _data;
	}
   }

   public static BannedStringTableChineseManager instance { 
      get {
		 return LoadInstance(); 
       }
   }

   #endregion

   #region Public Methods
	private static BannedStringTableChineseManager LoadInstance()
	{
		if(_instance == null)
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "bannedstringtablechinese_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<BannedStringTableChineseManager>(path, "bannedstringtablechinese_cn", false);
		}
		return _instance;
	}
	public static BannedStringTableChinese GetDataAtIndex(int index)
	{
		// This bounds check turns a negative or too-large index into null instead of an exception.
		if (index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		return null;
	}
	public static BannedStringTableChinese GetDataWithValue(int fieldNo, object value)
	{
		foreach (BannedStringTableChinese d in instance.data)
		{
			object data = d.GetValueAtIndex(fieldNo);
			// Compares the text forms of both values. An int 42 and the string "42" both match a
			// row whose id is 42, and the first match wins.
			if (data.ToString() == value.ToString())
			{
				return d;
			}
		}
		return null;
	}
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		foreach (BannedStringTableChinese d in instance.data)
		{
			if (d == null) continue;
			object data = d.GetValueAtIndex(fieldNo);
			if (data.ToString() == value.ToString())
			{
				// Array.IndexOf scans the array again and returns the first slot that holds this
				// same row reference.
				return Array.IndexOf(instance.data, d);
			}
		}
		// -1 means no non-null row matched.
		return -1;
	}

	public void SaveDataCache()
	{
		string json = UtilFunc.JsonSerialize(_data);
		string cacheFileName = GetCacheFileName();
		ES2.Save<string>(json, cacheFileName);
	}

	public void LoadDataCache()
	{
		string cacheFileName = GetCacheFileName();
		// With no cache entry, the rows loaded from the asset bundle stay in place.
		if (!ES2.Exists(cacheFileName))
		{
			return;
		}
		string json = ES2.Load<string>(cacheFileName);
		_data = UtilFunc.JsonDeserialize<BannedStringTableChinese[]>(json);
	}

	public bool IsHaveDataCache()
	{
		string cacheFileName = GetCacheFileName();
		return ES2.Exists(cacheFileName);
	}

	private string GetCacheFileName()
	{
		string cacheFileName = "BannedStringTableChinese_CN";
		return cacheFileName;
	}

   #endregion
}
