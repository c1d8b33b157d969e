/*
 * Serves the defence-stage monster spawn table, looked up by monster group and stage number.
 * GetMonsterList gathers the spawns for one stage, and GetLastExistStage gives the highest
 * scripted stage of a group, which DefenseStageInfoManager uses to wrap later waves and add bonus
 * levels. The table loads from one fixed asset-bundle resource on first access, with no language
 * variant, fallback or unload hook. The cache methods store _data as JSON through ES2 and read it
 * back.
 */
using UnityEngine;

/// <summary>
/// 防衛クエスト(defensestagemonsterdata)テーブル
/// </summary>
public class DefenseStageMonsterDataManager : ScriptableObject
{
	/// <summary>
	/// シングルトン用staticインスタンス変数
	/// </summary>
	static DefenseStageMonsterDataManager _instance;

    [SerializeField]
	DefenseStageMonsterData[] _data = new DefenseStageMonsterData[0];	

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public DefenseStageMonsterDataManager() { 
	} 

	/// <summary>
	/// 防衛ステージ出現リスト取得
	/// </summary>
	public System.Collections.Generic.List< DefenseStageMonsterData > GetMonsterList( int mgId, int stage ) {
		// Returns a new list that holds the table's own row objects, so changing a returned entry
		// changes the table.
		System.Collections.Generic.List< DefenseStageMonsterData > monsterList = new System.Collections.Generic.List< DefenseStageMonsterData >();
		for( int i = 0; i < _data.Length; ++i ) {
			if( _data[i].monsterGroupId == mgId && _data[i].stageNo == stage ) {
				monsterList.Add( _data[i] );
			}
		}
		return monsterList;
	}

	/// <summary>
	/// 最後に登録されている出現ステージを取得する（登録されていなければ?(エラー等用)として-1を返す）
	/// </summary>
	public int GetLastExistStage( int mgId ) {
		// Returns the highest stageNo for the group, or -1 when the group has no rows.
		int lastExistStageNo = -1;
		for( int i = 0; i < _data.Length; ++i ) {			
			if( _data[i].monsterGroupId == mgId && _data[i].stageNo > lastExistStageNo ) {
				lastExistStageNo = _data[i].stageNo;
			}
		}		
		return lastExistStageNo;
	}

	/// <summary>
    /// テーブルへのアクセスを提供する
    /// </summary>
	public DefenseStageMonsterData[] data
	{
		get{
			return _data;
		}
	}

	public static DefenseStageMonsterDataManager instance
	{
		get {
			return LoadInstance();
		}
	}

	static DefenseStageMonsterDataManager LoadInstance()
	{
		if( _instance == null ) 
		{
			// Loaded once and kept, because nothing here clears _instance.
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "defensestagemonsterdata_cn" );
			_instance = ResourceManager.LoadResourceFromAssetBundle<DefenseStageMonsterDataManager>(path, "defensestagemonsterdata_cn");
		}
		return _instance;
	}

	/// <summary>
	/// GetData
	/// </summary>
	public static DefenseStageMonsterData GetData( int id )
	{
		foreach( DefenseStageMonsterData data in DefenseStageMonsterDataManager.instance.data )
		{
			// Returns the first row of the group in table order, whichever stage it belongs to.
			if( data.monsterGroupId == id ) 
			{
				return data;
            }
		}
		return null;
	}

	/// <summary>
	/// GetDataAtIndex
	/// </summary>
	public static DefenseStageMonsterData GetDataAtIndex( int index )
	{
		if( index < 0 || index >= DefenseStageMonsterDataManager.instance.data.Length ) {
			return null;
		}
		return DefenseStageMonsterDataManager.instance.data[index];
	}

	/// <summary>
	/// GetDataWithValue
	/// </summary>
	public static DefenseStageMonsterData GetDataWithValue( int fieldNo, object value )
	{
		foreach( DefenseStageMonsterData data in DefenseStageMonsterDataManager.instance.data )
		{
			object getValue = data.GetValueAtIndex( fieldNo );
			// The match is on ToString text; value must not be null.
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
		DefenseStageMonsterData[] dataList = DefenseStageMonsterDataManager.instance.data;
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
		// The deserialised array replaces _data only when a cache entry exists.
		_data = UtilFunc.JsonDeserialize<DefenseStageMonsterData[]>(buffer);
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
		string buffer = "DefenseStageMonsterData" + "_CN";
		return buffer;
	}

}
