/*
 * Defines a banned-string row type with id, text and chat columns, and a ScriptableObject table
 * that stores an array of those rows. The first read of instance loads the table from an asset
 * bundle, and the static helpers index or scan its rows from then on. Searches compare column
 * values through ToString. The rows can be written to a JSON cache entry, and reading that entry
 * back replaces the array in place.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class BannedStringTableese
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
	public void CopyTo(BannedStringTableese other)
	{
		other.id = id;
		other.text = text;
		other.chat = chat;
	}
   #endregion
}


public class BannedStringTableeseManager : ScriptableObject
{
   #region Member Variables

   private static BannedStringTableeseManager _instance;

   [SerializeField]
   private BannedStringTableese[] _data = new BannedStringTableese[0];
   #endregion

   #region Properties

   public BannedStringTableese[] data
   {
	get
	{
		return _data;
	}
   }

   public static BannedStringTableeseManager instance { 
      get {
		 return LoadInstance(); 
       }
   }

   #endregion

   #region Public Methods
	private static BannedStringTableeseManager LoadInstance()
	{
		if(_instance == null)
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "bannedstringtablejapanese_cn", false);
			// The load runs only while _instance is null. Once it succeeds, the same object is
			// returned on every later access.
			_instance = ResourceManager.LoadResourceFromAssetBundle<BannedStringTableeseManager>(path, "bannedstringtablejapanese_cn", false);
		}
		return _instance;
	}
	public static BannedStringTableese GetDataAtIndex(int index)
	{
		// Out-of-range indexes, including negative ones, give null.
		if (index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		return null;
	}
	public static BannedStringTableese GetDataWithValue(int fieldNo, object value)
	{
		foreach (BannedStringTableese d in instance.data)
		{
			object data = d.GetValueAtIndex(fieldNo);
			// Both values are turned into strings before comparing, so a boxed byte and an equal
			// int match; the first matching row is returned.
			if (data.ToString() == value.ToString())
			{
				return d;
			}
		}
		return null;
	}
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		foreach (BannedStringTableese d in instance.data)
		{
			if (d == null) continue;
			object data = d.GetValueAtIndex(fieldNo);
			if (data.ToString() == value.ToString())
			{
				// Array.IndexOf finds the slot of this row reference by scanning from the start
				// again.
				return Array.IndexOf(instance.data, d);
			}
		}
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
		// When the cache entry is missing, this returns early and the current rows are kept.
		if (!ES2.Exists(cacheFileName))
		{
			return;
		}
		string json = ES2.Load<string>(cacheFileName);
		_data = UtilFunc.JsonDeserialize<BannedStringTableese[]>(json);
	}

	public bool IsHaveDataCache()
	{
		string cacheFileName = GetCacheFileName();
		return ES2.Exists(cacheFileName);
	}

	private string GetCacheFileName()
	{
		// This fixed key is shared by save, load and the existence check, so they always refer to
		// the same entry.
		string cacheFileName = "BannedStringTableJapanese_CN";
		return cacheFileName;
	}

   #endregion
}
