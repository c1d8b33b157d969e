/*
 * Serves the raid combat-power base-value table, whose rows are keyed by a count field. GetCost
 * finds the row for a count and MaxCount reports how many rows there are. The table loads once
 * from a fixed asset-bundle resource, with no language switch or unload hook, and the cache
 * methods store _data as JSON through ES2 and read it back.
 */
using UnityEngine;

/// <summary>
/// レイド戦闘力　基本数値テーブル
/// </summary>
public class RaidcostManager : ScriptableObject
{
	/// <summary>
	/// シングルトン用staticインスタンス変数
	/// </summary>
	static RaidcostManager _instance;

    [SerializeField]
	Raidcost[] _data = new Raidcost[0];	


	/// <summary>
	/// コンストラクタ
	/// </summary>
	public RaidcostManager() { 
	} 

	/// <summary>
	/// 指定回数のデータを取得する
	/// </summary>
	public static Raidcost GetCost( int count )
    {
        // Returns the first row whose count field equals the argument, or null.
        foreach( Raidcost data in RaidcostManager.instance.data )
		{
			if( data.count == count ) 
			{
				return data;
            }
		}
		return null;
	}

	/// <summary>
	/// 最大回数
	/// </summary>
	public static int MaxCount()
	{
        // Counts the entries, so the result equals data.Length and does not depend on the count
        // values; with rows for counts 1, 2 and 5 it returns 3.
        int ret = 0;
		foreach( Raidcost data in RaidcostManager.instance.data )
        {
			ret++;
		}
		return ret;
	}


	/// <summary>
    /// テーブルへのアクセスを提供する
    /// </summary>
	public Raidcost[] data
	{
		get{
			return _data;
		}
	}

	public static RaidcostManager instance
	{
		get {
			return LoadInstance();
		}
	}

	static RaidcostManager LoadInstance()
	{
		if( _instance == null ) 
		{
			// Loaded once; nothing here resets _instance.
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "raidcost_cn" );
			_instance = ResourceManager.LoadResourceFromAssetBundle<RaidcostManager>(path, "raidcost_cn");
		}
		return _instance;
	}

	/// <summary>
	/// GetDataAtIndex
	/// </summary>
	public static Raidcost GetDataAtIndex( int index )
	{
		if( index < 0 || index >= RaidcostManager.instance.data.Length ) {
			return null;
		}
		return RaidcostManager.instance.data[index];
	}

	/// <summary>
	/// GetDataWithValue
	/// </summary>
	public static Raidcost GetDataWithValue( int fieldNo, object value )
	{
		foreach( Raidcost data in RaidcostManager.instance.data )
		{
			object getValue = data.GetValueAtIndex( fieldNo );
			// Matches by ToString text; value must not be null.
			if( getValue.ToString() == value.ToString() )
			{
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// GetIndexWithValue
	/// </summary>
	public static int GetIndexWithValue( int fieldNo, object value )
	{
		Raidcost[] dataList = RaidcostManager.instance.data;
		for( int i=0; i<dataList.Length; i++ ) {
			// Null rows are skipped and -1 means no match.
			if( dataList[i] == null ) {
				continue;
			}
			object getValue = dataList[i].GetValueAtIndex( fieldNo );
			if( getValue.ToString() == value.ToString() )
			{
				return i;
			}
		}
		return -1;
	}


	/// <summary>
	/// Save Data
	/// </summary>
	public void SaveDataCache()
	{
		string buffer = UtilFunc.JsonSerialize( _data );
		string saveFileName = GetCacheFileName();
		ES2.Save( buffer, saveFileName );
	}

	/// <summary>
	/// Load Data
	/// </summary>
	public void LoadDataCache()
	{
		string saveFileName = GetCacheFileName();
		if( ES2.Exists( saveFileName ) == false ) {
			return;
		}
		string buffer = ES2.Load<string>( saveFileName );
		// Only reached when a cache entry exists; otherwise the loaded rows are kept.
		_data = UtilFunc.JsonDeserialize<Raidcost[]>(buffer);
	}

	/// <summary>
	/// IsHaveDataCache
	/// </summary>
	public bool IsHaveDataCache()
	{
		string saveFileName = GetCacheFileName();
		return ES2.Exists( saveFileName );
	}

	/// <summary>
	/// GetCacheFileName
	/// </summary>
	string GetCacheFileName()
	{
		string buffer = "Raidcost" + "_CN";
		return buffer;
	}

}
