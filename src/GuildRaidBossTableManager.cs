/*
 * Serves the guild raid boss table as a singleton asset loaded from a fixed asset-bundle resource
 * on first access. Rows can be found by monsterId, by spawnGroupId, by position, or by the text of
 * a numbered field. The loaded instance is never cleared here, and the cache methods store _data
 * as JSON through ES2 and read it back.
 */
using UnityEngine;

/// <summary>
/// 討伐軍神テーブル
/// </summary>
public class GuildRaidBossTableManager : ScriptableObject
{
	/// <summary>
	/// シングルトン用staticインスタンス変数
	/// </summary>
	static GuildRaidBossTableManager _instance;

    [SerializeField]
	GuildRaidBossTable[] _data = new GuildRaidBossTable[0];	


	/// <summary>
	/// コンストラクタ
	/// </summary>
	public GuildRaidBossTableManager() { 
	} 

	
	/// <summary>
	/// Returns the first row whose monsterId equals the given creature id, or null.
	/// </summary>
	public static GuildRaidBossTable GetDataWithCreatureID( int creatureID )
	{
        foreach( GuildRaidBossTable data in GuildRaidBossTableManager.instance.data )
		{
			if( data.monsterId == creatureID )
			{
				return data;
            }
		}
		return null;
	}



	/// <summary>
    /// テーブルへのアクセスを提供する
    /// </summary>
	public GuildRaidBossTable[] data
	{
		get{
			return _data;
		}
	}

	public static GuildRaidBossTableManager instance
	{
		get {
			return LoadInstance();
		}
	}

	static GuildRaidBossTableManager LoadInstance()
	{
		if( _instance == null ) 
		{
			// No language variant is tried; the same resource name is used every time.
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "guildraidbosstable_cn" );
			_instance = ResourceManager.LoadResourceFromAssetBundle<GuildRaidBossTableManager>(path, "guildraidbosstable_cn");
		}
		return _instance;
	}

	/// <summary>
	/// GetData
	/// </summary>
	public static GuildRaidBossTable GetData( int id )
	{
		foreach( GuildRaidBossTable data in GuildRaidBossTableManager.instance.data )
		{
			// GetData keys on spawnGroupId, not on monsterId.
			if( data.spawnGroupId == id ) 
			{
				return data;
            }
		}
		return null;
	}

	/// <summary>
	/// GetDataAtIndex
	/// </summary>
	public static GuildRaidBossTable GetDataAtIndex( int index )
	{
		if( index < 0 || index >= GuildRaidBossTableManager.instance.data.Length ) {
			return null;
		}
		return GuildRaidBossTableManager.instance.data[index];
	}

	/// <summary>
	/// GetDataWithValue
	/// </summary>
	public static GuildRaidBossTable GetDataWithValue( int fieldNo, object value )
	{
		foreach( GuildRaidBossTable data in GuildRaidBossTableManager.instance.data )
		{
			object getValue = data.GetValueAtIndex( fieldNo );
			// ToString comparison lets values of different types match by text; value must not be
			// null.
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
		GuildRaidBossTable[] dataList = GuildRaidBossTableManager.instance.data;
		for( int i=0; i<dataList.Length; i++ ) {
			// Null rows are skipped; -1 means no row matched.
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
		// Runs only when ES2 reports a saved entry, otherwise _data stays as it is.
		_data = UtilFunc.JsonDeserialize<GuildRaidBossTable[]>(buffer);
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
		string buffer = "GuildRaidBossTable" + "_CN";
		return buffer;
	}

}
