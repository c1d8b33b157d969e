/*
 * Defines a banned-string row type and a ScriptableObject table that holds those rows. Reading
 * instance loads the table from an asset bundle on first use, and the static helpers all reach the
 * rows through instance. Field matching compares values as strings. SaveDataCache writes the
 * current rows as JSON under a fixed cache key, and LoadDataCache overwrites the rows from that
 * entry when it exists.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class BannedStringTableEnglish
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
	public void CopyTo(BannedStringTableEnglish other)
	{
		other.id = id;
		other.text = text;
		other.chat = chat;
	}
   #endregion
}


public class BannedStringTableEnglishManager : ScriptableObject
{
   #region Member Variables

   /// <summary>
   /// Filled on demand by LoadInstance. A failed load leaves it null, so the next access tries
   /// again.
   /// </summary>
   private static BannedStringTableEnglishManager _instance;

   [SerializeField]
   private BannedStringTableEnglish[] _data = new BannedStringTableEnglish[0];
   #endregion

   #region Properties

   public BannedStringTableEnglish[] data
   {
	get
	{
		return _data;
	}
   }

   public static BannedStringTableEnglishManager instance { 
      get {
		 return LoadInstance(); 
       }
   }

   #endregion

   #region Public Methods
	private static BannedStringTableEnglishManager LoadInstance()
	{
		if(_instance == null)
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "bannedstringtableenglish_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<BannedStringTableEnglishManager>(path, "bannedstringtableenglish_cn", false);
		}
		return _instance;
	}
	public static BannedStringTableEnglish GetDataAtIndex(int index)
	{
		// Returns null, not an exception, for an index below 0 or at or past Length.
		if (index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		return null;
	}
	public static BannedStringTableEnglish GetDataWithValue(int fieldNo, object value)
	{
		foreach (BannedStringTableEnglish d in instance.data)
		{
			object data = d.GetValueAtIndex(fieldNo);
			// Matching uses ToString on both sides. A byte chat of 1 therefore matches the int 1
			// or the string "1", and the earliest row wins.
			if (data.ToString() == value.ToString())
			{
				return d;
			}
		}
		return null;
	}
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		foreach (BannedStringTableEnglish d in instance.data)
		{
			// Null rows are skipped here, so they never count as matches.
			if (d == null) continue;
			object data = d.GetValueAtIndex(fieldNo);
			if (data.ToString() == value.ToString())
			{
				return Array.IndexOf(instance.data, d);
			}
		}
		return -1;
	}

	/// <summary>
	/// Serializes the whole current array, including any rows that came from an earlier cache load.
	/// </summary>
	public void SaveDataCache()
	{
		string json = UtilFunc.JsonSerialize(_data);
		string cacheFileName = GetCacheFileName();
		ES2.Save<string>(json, cacheFileName);
	}

	public void LoadDataCache()
	{
		string cacheFileName = GetCacheFileName();
		if (!ES2.Exists(cacheFileName))
		{
			return;
		}
		string json = ES2.Load<string>(cacheFileName);
		_data = UtilFunc.JsonDeserialize<BannedStringTableEnglish[]>(json);
	}

	public bool IsHaveDataCache()
	{
		string cacheFileName = GetCacheFileName();
		return ES2.Exists(cacheFileName);
	}

	private string GetCacheFileName()
	{
		// The key is a fixed string, so every instance reads and writes the same cache entry.
		string cacheFileName = "BannedStringTableEnglish_CN";
		return cacheFileName;
	}

   #endregion
}
