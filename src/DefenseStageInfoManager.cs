/*
 * Serves the defence stage-info table and scales enemy waves past the end of a monster group's
 * scripted stages. Each scaling method finds the stage row by dgId, asks
 * DefenseStageMonsterDataManager for that group's last stage, and then either wraps the stage back
 * into range or counts completed loops to get bonus levels. The table loads from an asset bundle
 * on first access through instance, with a Chinese_CN fallback, and reloads after a language
 * change through OnUnload. The cache methods store _data as JSON through ES2 under a key that does
 * not depend on the language.
 */
using UnityEngine;

/// <summary>
/// 防衛クエスト(defensestageinfodg)テーブル
/// </summary>
public class DefenseStageInfoManager : ScriptableObject
{
	/// <summary>
	/// シングルトン用staticインスタンス変数
	/// </summary>
	static DefenseStageInfoManager _instance;

    [SerializeField]
	DefenseStageInfo[] _data = new DefenseStageInfo[0];	

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public DefenseStageInfoManager() { 
	} 

	/// <summary>
	/// DefenseStageInfoデータ取得
	/// </summary>
	public DefenseStageInfo GetDefenseStageInfo( int dgId ) {
		// Linear scan; returns the first row with this dgId, or null.
		for( int i = 0; i < _data.Length; ++i ) {
			if( _data[i].dgId == dgId ) {
				return _data[i];
			}
		}
		return null;
	}

	/// <summary>
	/// 敵出現波数補正
	/// </summary>
	public int GetBiasedStage( int dgId, int stage ) {
		// 補正後波数
		int biasStage = stage;
		// DefenseStageInfoデータの取得
		DefenseStageInfo defenseStageInfo = GetDefenseStageInfo( dgId );
		// MonsterGroupIdで作成した敵出現データの最終出現波数取得
		int lastExistStage = DefenseStageMonsterDataManager.instance.GetLastExistStage( defenseStageInfo.monsterGroupId );
		
		// 現在の波数が上記値を上回ったら抑制する
		if( stage > lastExistStage ) {
			
			// 保護波数を抜いた波数算出
			biasStage = ( stage - 1 ) % lastExistStage + 1;
		}

		// Stages up to the last scripted one are returned as they are; later stages wrap so the
		// pattern repeats from 1. Example: with a last stage of 10, stage 10 stays 10, stage 11
		// becomes 1, and stage 23 becomes (22 % 10) + 1 = 3. The dgId needs a row, because its
		// monsterGroupId is read directly.
		return biasStage;
	}

	/// <summary>
	/// 経験値等レベル追加補正
	/// </summary>
	public int GetExtraLevel( int dgId, int stage ) {
		// Adds one multiple of the row's extraLevel for each full loop past the last scripted
		// stage. Example: last stage 10 and extraLevel 2 give 0 up to stage 10, 2 for stages 11 to
		// 20, and 4 at stage 23, since (22 / 10) = 2.
		int extraLevel = 0;
		// DefenseStageInfoデータの取得
		DefenseStageInfo defenseStageInfo = GetDefenseStageInfo( dgId );
		// MonsterGroupIdで作成した敵出現データの最終出現波数取得
		int lastExistStage = DefenseStageMonsterDataManager.instance.GetLastExistStage( defenseStageInfo.monsterGroupId );

		// 現在の波数が上記値を上回ったら追加レベルの補正
		if( stage > lastExistStage ) {
			extraLevel = defenseStageInfo.extraLevel * ( (stage-1) / lastExistStage );
		}

		return extraLevel;
	}

	/// <summary>
	/// スキルレベル追加補正
	/// </summary>
	public int GetExtraSkillLevel( int dgId, int stage ) {
		// Uses the same loop count as GetExtraLevel but multiplies extraSkillLevel, so stage 23
		// with a last stage of 10 gives twice that value.
		int extraSkillLevel = 0;
		// DefenseStageInfoデータの取得
		DefenseStageInfo defenseStageInfo = GetDefenseStageInfo( dgId );
		// MonsterGroupIdで作成した敵出現データの最終出現波数取得
		int lastExistStage = DefenseStageMonsterDataManager.instance.GetLastExistStage( defenseStageInfo.monsterGroupId );

		// 現在の波数が上記値を上回ったら追加スキルレベルの補正
		if( stage > lastExistStage ) {
			extraSkillLevel = defenseStageInfo.extraSkillLevel * ( (stage-1) / lastExistStage );
		}

		return extraSkillLevel;
	}

	/// <summary>
    /// テーブルへのアクセスを提供する
    /// </summary>
	public DefenseStageInfo[] data
	{
		get{
			return _data;
		}
	}

	public static DefenseStageInfoManager instance
	{
		get {
			return LoadInstance();
		}
	}

	static DefenseStageInfoManager LoadInstance()
	{
		// First access tries the configured language, then Chinese_CN, and subscribes OnUnload
		// only when a table was obtained.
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
	
	static DefenseStageInfoManager CreateInstanceWithLanguage( VALRITOLanguage language )
	{
		// Non-Chinese_CN languages append the enum name to the base resource name.
		string resourceName = ( language == VALRITOLanguage.Chinese_CN )
							? "defensestageinfo_cn"
							: "defensestageinfo_cn" + language;

		string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", resourceName );

		return ResourceManager.LoadResourceFromAssetBundle<DefenseStageInfoManager>(path, resourceName);
	}

	/// <summary>
	/// GetData
	/// </summary>
	public static DefenseStageInfo GetData( int id )
	{
		foreach( DefenseStageInfo data in DefenseStageInfoManager.instance.data )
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
	public static DefenseStageInfo GetDataAtIndex( int index )
	{
		if( index < 0 || index >= DefenseStageInfoManager.instance.data.Length ) {
			return null;
		}
		return DefenseStageInfoManager.instance.data[index];
	}

	/// <summary>
	/// GetDataWithValue
	/// </summary>
	public static DefenseStageInfo GetDataWithValue( int fieldNo, object value )
	{
		foreach( DefenseStageInfo data in DefenseStageInfoManager.instance.data )
		{
			object getValue = data.GetValueAtIndex( fieldNo );
			// Compares the ToString text of both values; value must not be null.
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
		DefenseStageInfo[] dataList = DefenseStageInfoManager.instance.data;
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
		// Unsubscribes through _instance before it is cleared, frees unreferenced assets, then
		// LoadInstance reloads and subscribes again.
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
		// With no saved cache, the method returns early and _data is unchanged.
		_data = UtilFunc.JsonDeserialize<DefenseStageInfo[]>(buffer);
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
		string buffer = "DefenseStageInfo" + "_CN";
		return buffer;
	}

}
