/*
 * Serves the gear growth-curve table, whose rows are keyed by creature, part type and set group.
 * The lookups read rows through the shared static instance rather than the calling object's own
 * _data, so they see whatever table is currently loaded. Loading tries the configured language
 * first and then Chinese_CN; OnUnload drops the table when the language changes and loads it again
 * at once. The cache methods store _data as JSON through ES2 under one fixed key.
 */
using UnityEngine;

/// <summary>
/// 兵装成長曲線テーブル
/// </summary>
public class SoulGearTableManager : ScriptableObject
{
	/// <summary>
	/// シングルトン用staticインスタンス変数
	/// </summary>
	static SoulGearTableManager _instance;

    [SerializeField]
	SoulGearTable[] _data = new SoulGearTable[0];	

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public SoulGearTableManager() { 
	} 

	/// <summary>
	/// 兵装のパーツ取得
	/// </summary>
	public SoulGearTable GetSoulGearTable(SoulGearParts parts, int baseCreatureID, int setGroupID) {
		// Reads the static instance, not this object's _data.
		foreach( SoulGearTable data in SoulGearTableManager.instance.data )
		{
			// The enum is cast to byte to match partsType; the first row that also matches the
			// creature and set group is returned, or null.
			if( data.partsType == (byte)parts ) 
			{
				if( data.creatureId == baseCreatureID )
				{
					if( data.setgroupid == setGroupID )
					{
						return data;
					}
				}
            }
		}
		return null;
	}

	/// <summary>
	/// 兵装のパーツ一覧取得
	/// </summary>
	public System.Collections.Generic.List<SoulGearTable> GetSoulGearTables(int baseCreatureID) {
		System.Collections.Generic.List<SoulGearTable> result = new System.Collections.Generic.List<SoulGearTable>();
		// Collects every part for the creature across all set groups into a new list of the
		// table's own rows.
		foreach( SoulGearTable data in SoulGearTableManager.instance.data )
		{
			if( data.creatureId == baseCreatureID )
			{
				result.Add(data);
			}
		}
		return result;
	}

	/// <summary>
    /// テーブルへのアクセスを提供する
    /// </summary>
	public SoulGearTable[] data
	{
		get{
			return _data;
		}
	}

	public static SoulGearTableManager instance
	{
		get {
			return LoadInstance();
		}
	}

	static SoulGearTableManager LoadInstance()
	{
		if( _instance == null ) 
		{
			// Tries the configured language, then Chinese_CN, and subscribes OnUnload only if a
			// table loaded.
			_instance = CreateInstanceWithLanguage( GameConfig.instance.language );
			
			// Fallback
			if( _instance == null )
			{
				_instance = CreateInstanceWithLanguage( VALRITOLanguage.Chinese_CN );
			}
			
			// リソースキャッシュ開放用
			if( _instance != null )
			{
				EventGenerator.instance.OnUpdateLanguage += new EventGenerator.DelegateUpdateLanguage( _instance.OnUnload );
			}
		}
		return _instance;
	}
	
	static SoulGearTableManager CreateInstanceWithLanguage( VALRITOLanguage language )
	{
		// Non-Chinese_CN languages append their enum name to the base resource name.
		string resourceName = ( language == VALRITOLanguage.Chinese_CN )
							? "soulgeartable_cn"
							: "soulgeartable_cn" + language;

		string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", resourceName );

		return ResourceManager.LoadResourceFromAssetBundle<SoulGearTableManager>(path, resourceName);
	}

	/// <summary>
	/// GetData
	/// </summary>
	public static SoulGearTable GetData( int id )
	{
		foreach( SoulGearTable data in SoulGearTableManager.instance.data )
		{
			// Looks up by soulgearId, returning the first match or null.
			if( data.soulgearId == id ) 
			{
				return data;
            }
		}
		return null;
	}

	/// <summary>
	/// GetDataAtIndex
	/// </summary>
	public static SoulGearTable GetDataAtIndex( int index )
	{
		if( index < 0 || index >= SoulGearTableManager.instance.data.Length ) {
			return null;
		}
		return SoulGearTableManager.instance.data[index];
	}

	/// <summary>
	/// GetDataWithValue
	/// </summary>
	public static SoulGearTable GetDataWithValue( int fieldNo, object value )
	{
		foreach( SoulGearTable data in SoulGearTableManager.instance.data )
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
		SoulGearTable[] dataList = SoulGearTableManager.instance.data;
		for( int i=0; i<dataList.Length; i++ ) {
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
	/// OnUnload
	/// </summary>
	void OnUnload()
	{
		if( _instance != null )
		{
			// Unsubscribes through _instance before clearing it, frees unused assets, then
			// LoadInstance reloads and subscribes again.
			EventGenerator.instance.OnUpdateLanguage -= new EventGenerator.DelegateUpdateLanguage( _instance.OnUnload );
			_instance = null;
			Resources.UnloadUnusedAssets();
		}
		
		LoadInstance();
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
		_data = UtilFunc.JsonDeserialize<SoulGearTable[]>(buffer);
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
		// This key is the same for every language.
		string buffer = "SoulGearTable" + "_CN";
		return buffer;
	}
}
