/*
 * Pairs a one-field row type holding a shop id with a ScriptableObject manager that serves the
 * rows. The manager loads lazily from an asset bundle on first use of instance, and its static
 * lookups scan the loaded array linearly. A JSON copy of the array can be saved with ES2 under a
 * fixed key and later loaded back in place of the bundle data.
 */
using UnityEngine;
using CsvHelper;
using System;

[System.Serializable]
public class LobbyCheckItem
{
	public const byte iShopId = 0;

	[SerializeField]
	private int _shopId;

	public int shopId { get { return _shopId; } set { _shopId = value; } }

	public void ReadData( CsvReader reader )
	{
		if ( reader == null || reader.IsRecordEmpty() ) return;
		// The shop id is read as text and converted by DataFunc.ConvertHexU32, so GetData needs
		// the converted number, not the column text.
		shopId = DataFunc.ConvertHexU32( reader.GetField( 0 ) );
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0: return shopId;
			default: return null;
		}
	}

	public void CopyTo( LobbyCheckItem other )
	{
		other.shopId = shopId;
	}
}


public class LobbyCheckItemManager : ScriptableObject
{
	private static LobbyCheckItemManager _instance = null;
	[SerializeField]
	private LobbyCheckItem[] _data = new LobbyCheckItem[0];
	public LobbyCheckItem[] data { get { return _data; } }
	public static LobbyCheckItemManager instance { get { return LoadInstance(); } }

	private static LobbyCheckItemManager LoadInstance()
	{
		// Only an access with _instance unset loads from the bundle; if the load yields null, each
		// later access tries again.
		if(_instance == null)
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "lobbycheckitem_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<LobbyCheckItemManager>(path, "lobbycheckitem_cn");
		}
		return _instance;
	}

	public static LobbyCheckItem GetData(int id)
	{
		foreach(LobbyCheckItem temp in instance.data)
		{
			if(temp.shopId == id)
			{
				return temp;
			}
		}
		return null;
	}

	public static LobbyCheckItem GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
		return null;   
	}

	public static LobbyCheckItem GetDataWithValue(int fieldNo, object value)
	{
		foreach(LobbyCheckItem temp in instance.data)
		{
			object compare = temp.GetValueAtIndex(fieldNo);
			// Compares string forms, so an int 5 passed as value matches a stored shopId of 5
			// whatever its boxed type; the first match in array order wins.
			if(compare.ToString() == value.ToString())
			{
				return temp;
			}
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		for(int i = 0; i < instance.data.Length; ++i)
		{
			if(instance.data[i] == null) continue;
			object compare = instance.data[i].GetValueAtIndex(fieldNo);
			if(compare.ToString() == value.ToString())
			{
				return i;
			}
		}
		return -1;
	}

	#region DataCache

	public void SaveDataCache()
	{
		string jsonString = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();
		ES2.Save(jsonString, filename);
	}
	
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		if(ES2.Exists(filename) == false) return;
		
		string jsonString = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<LobbyCheckItem[]>(jsonString);
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	private string GetCacheFileName()
	{
		string filename = "LobbyCheckItem_CN";
		return filename;
	}

	#endregion
}

public class LobbyCheckItemManager_CN : LobbyCheckItemManager
{ 

}
