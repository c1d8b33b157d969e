/*
 * Serves the defence-quest reward table as a singleton asset and works out per-clear and
 * cumulative rewards from it. The static instance property loads the table from an asset bundle on
 * first use and registers OnUnload for language changes, so the next access after a change reloads
 * it. Reward lookups key rows by dgId and stageCount and return new DefenseReward objects, so the
 * shared rows in _data keep their loaded values. The cache methods store _data as JSON through ES2
 * and read it back.
 */
using UnityEngine;

/// <summary>
/// 防衛クエスト(defensereward)テーブル
/// </summary>
public class DefenseRewardManager : ScriptableObject
{
	/// <summary>
	/// シングルトン用staticインスタンス変数
	/// </summary>
	static DefenseRewardManager _instance;

    /// <summary>
    /// Rows as loaded from the asset; LoadDataCache replaces the whole array.
    /// </summary>
    [SerializeField]
	DefenseReward[] _data = new DefenseReward[0];	

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public DefenseRewardManager() { 
	} 

	/// <summary>
	/// 1回クリアで取れる分の報酬を取得する
	/// </summary>
	public DefenseReward GetDefenseReward( int dgId, int waveCount, bool isAddBaseReward = false ) {
		
		// The row with stageCount 1 is the base reward, and the row whose stageCount equals
		// waveCount holds the per-clear amount; Find takes the first match of each.
		System.Collections.Generic.List< DefenseReward > rewardList = new System.Collections.Generic.List<DefenseReward>( _data );

		DefenseReward baseReward = rewardList.Find( delegate(DefenseReward e) { return e.dgId == dgId && e.stageCount == 1; } );
		// Both rows must exist, so a missing base row yields null even when the wave row is
		// present.
		if( baseReward == null ) {
			return null;
		}

		DefenseReward limitReward = rewardList.Find( delegate(DefenseReward e) { return e.dgId == dgId && e.stageCount == waveCount; } );
		if( limitReward == null ) {
			return null;
		}

		// Adding the base values changes only this new object. Example: base gold 100, wave-5 gold
		// 300, waveCount 5 with isAddBaseReward gives 400; with waveCount 1 both lookups hit the
		// same row, so its values double.
		DefenseReward result = new DefenseReward();
		if( limitReward != null ) {
			limitReward.CopyTo( result );
			if( isAddBaseReward ) {
				result.rewardGold += baseReward.rewardGold;
				result.rewardLordExp += baseReward.rewardLordExp;
				result.rewardCreatureExp += baseReward.rewardCreatureExp;
			}
		} else {
			baseReward.CopyTo( result );
		}
		return result;
	}

	/// <summary>
	/// Copies every row for dgId whose stageCount is at most waveCount, orders them by stageCount
	/// and scales the lowest one by waveCount; an empty list comes back unchanged when nothing
	/// matches.
	/// </summary>
	public System.Collections.Generic.List< DefenseReward > GetDefenseTotalReward( int dgId, int waveCount ) {
		System.Collections.Generic.List< DefenseReward > rewardList = new System.Collections.Generic.List< DefenseReward >();
		for( int i = 0; i < _data.Length; ++i ) {
			if( _data[i].dgId == dgId && waveCount >= _data[i].stageCount ) {
				DefenseReward dr = new DefenseReward();
				_data[i].CopyTo( dr );			
				rewardList.Add( dr );
			}
		}
		// 取得なし
		if( rewardList.Count == 0 ) {
			return rewardList;
		}
		// 最小値がリストの先頭に来るようにソートして..
		rewardList.Sort( delegate( DefenseReward drA, DefenseReward drB ) {
			return drA.stageCount.CompareTo( drB.stageCount );
		} );
		// 先頭も基礎報酬として必要波数分を追加しておく..
		rewardList[0].rewardGold *= waveCount;
		rewardList[0].rewardLordExp *= waveCount;
		rewardList[0].rewardCreatureExp *= waveCount;
		return rewardList;
	}

	/// <summary>
    /// テーブルへのアクセスを提供する
    /// </summary>
	public DefenseReward[] data
	{
		get{
			return _data;
		}
	}

	public static DefenseRewardManager instance
	{
		get {
			return LoadInstance();
		}
	}

	static DefenseRewardManager LoadInstance()
	{
		// Tries the configured language, then Chinese_CN, and subscribes OnUnload only if a table
		// loaded; if both loads return null, this returns null.
		if( _instance == null ) 
		{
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
	
	static DefenseRewardManager CreateInstanceWithLanguage( VALRITOLanguage language )
	{
		// Chinese_CN uses the bare name; any other language appends its enum name.
		string resourceName = ( language == VALRITOLanguage.Chinese_CN )
							? "defensereward_cn"
							: "defensereward_cn" + language;

		string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", resourceName );

		return ResourceManager.LoadResourceFromAssetBundle<DefenseRewardManager>(path, resourceName);
	}

	/// <summary>
	/// GetData
	/// </summary>
	public static DefenseReward GetData( int id )
	{
		foreach( DefenseReward data in DefenseRewardManager.instance.data )
		{
			if( data.dgId == id ) 
			{
				return data;
            }
		}
		return null;
	}

	/// <summary>
	/// GetDataAtIndex
	/// </summary>
	public static DefenseReward GetDataAtIndex( int index )
	{
		if( index < 0 || index >= DefenseRewardManager.instance.data.Length ) {
			return null;
		}
		return DefenseRewardManager.instance.data[index];
	}

	/// <summary>
	/// GetDataWithValue
	/// </summary>
	public static DefenseReward GetDataWithValue( int fieldNo, object value )
	{
		foreach( DefenseReward data in DefenseRewardManager.instance.data )
		{
			object getValue = data.GetValueAtIndex( fieldNo );
			// The match is on ToString text, so the int 5 and the string "5" are equal; value must
			// not be null.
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
		DefenseReward[] dataList = DefenseRewardManager.instance.data;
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
		// Unsubscribes through _instance before clearing it, frees unreferenced assets, then
		// reloads for the new language, which subscribes again.
		if( _instance != null )
		{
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
		_data = UtilFunc.JsonDeserialize<DefenseReward[]>(buffer);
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
		// The key ignores the language, so all languages share one cache entry.
		string buffer = "DefenseReward" + "_CN";
		return buffer;
	}

}
