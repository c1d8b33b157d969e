/*
 * Gives static access to all SoulGearSuccessProb rows, held in a ScriptableObject. The object is
 * loaded from the datatable_cn asset bundle the first time instance is read and then kept in a
 * static field. Static lookups fetch a row by position or scan for the first row whose chosen
 * column has the same text as a given value. SaveDataCache and LoadDataCache write the rows as
 * JSON through ES2 under the key SoulGearSuccessProb_CN and read them back into this instance.
 */
using UnityEngine;
using System;
using CsvHelper;

public class SoulGearSuccessProbManager : ScriptableObject
{
	#region Variables

	private static SoulGearSuccessProbManager _instance;

	[SerializeField]
	SoulGearSuccessProb[] _data = new SoulGearSuccessProb[0];
	#endregion

	#region properties
	public SoulGearSuccessProb[] data
	{
		get { return _data; }
	}

	public static SoulGearSuccessProbManager instance
	{
		get{ return LoadInstance(); }
	}
	#endregion

	#region Data Load
	private static SoulGearSuccessProbManager LoadInstance()
	{
		if(_instance == null)
		{
			string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "soulgearsuccessprob_cn");	
			_instance = ResourceManager.LoadResourceFromAssetBundle<SoulGearSuccessProbManager>(assetBundlePath, "soulgearsuccessprob_cn");
		}
		return _instance;
	}
	#endregion


	#region Static Methods
	/// <summary>
	/// An index below 0, or at or past data.Length, gives null instead of throwing.
	/// </summary>
	public static SoulGearSuccessProb GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}

	public static SoulGearSuccessProb GetDataWithValue(int fieldNo, object value)
	{
	    foreach(var find in instance.data)
	    {
	        var val = find.GetValueAtIndex(fieldNo);
	        if( val.ToString() == value.ToString())
	            return find;
	    }
		return null;
	}

	/// <summary>
	/// Skips null rows and returns the position of the first match, or -1 when none matches.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
        for (int i = 0; i < instance.data.Length; ++i)
        {
            if (instance.data[i] != null)
            {
                var val = instance.data[i].GetValueAtIndex(fieldNo);
                if (val.ToString() == value.ToString())
                    return i;
            }
        }
		return -1;
	}
	#endregion

	#region DataCacheManager
	public void SaveDataCache()
	{
		string str = UtilFunc.JsonSerialize(_data);
		string prefKey = GetCacheFileName();
		ES2.Save(str, prefKey);
	}

	public void LoadDataCache()
	{
		string prefKey = GetCacheFileName();
		if( ES2.Exists(prefKey) == false ) return;

		string str = ES2.Load<String>(prefKey);
		_data = (SoulGearSuccessProb[])UtilFunc.JsonDeserialize<SoulGearSuccessProb[]>(str);
	}

	public bool IsHaveDataCache()
	{
		string prefKey = GetCacheFileName();
		return ES2.Exists(prefKey);
	}

	private string GetCacheFileName()
	{
		string cacheFileName = "SoulGearSuccessProb" + "_CN";
		return cacheFileName;
	}
	#endregion
}
