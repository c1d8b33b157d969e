using UnityEngine;

/// <summary>
/// 固定ステータス
/// </summary>
public class SpecialOptionTableManager : ScriptableObject
{

	/// <summary>
	/// インスタンス
	/// </summary>
	private static SpecialOptionTableManager _instance;

	/// <summary>
	/// レベル設定データ
	/// </summary>
	[SerializeField]
	private SpecialOptionTable[]	_data = new SpecialOptionTable[0];

	/// <summary>
	/// データ
	/// </summary>
	public SpecialOptionTable[] data
	{
		get { return this._data; }
	}

	/// <summary>
	/// データテーブルのインスタンス
	/// </summary>
	public static SpecialOptionTableManager instance
	{
		get { return LoadInstance(); }
	}

	/// <summary>
	/// データテーブルのインスタンスを読み込み
	/// </summary>
	private static SpecialOptionTableManager LoadInstance()
	{
		//	実体がなかったら生成
		if ( _instance == null )
		{
			// Loads only the Chinese bundle; a failed load leaves instance null and callers
			// reading data throw.
			string name = "specialoptiontable_cn";

			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", name);
			_instance = ResourceManager.LoadResourceFromAssetBundle<SpecialOptionTableManager>(path, name);
		}

		return _instance;
	}

	/// <summary>
	/// データを取得
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static SpecialOptionTable GetData(int id)
	{
		// Returns the first row with this random option ID; later rows with the same ID are never
		// returned by this method.
		foreach ( SpecialOptionTable data in SpecialOptionTableManager.instance.data )
		{
      if ( data.randoptionId == id ) {
        return data;
      }
		}
		return null;
	}

	/// <summary>
	/// データを取得
	/// </summary>
	public static SpecialOptionTable GetDataAtIndex(int index)
	{
		if ( 0 <= index && index < SpecialOptionTableManager.instance.data.Length ) {
      return SpecialOptionTableManager.instance.data[index];
    }
    return null;
  }

	/// <summary>
	/// データを取得
	/// </summary>
	public static SpecialOptionTable GetDataWithValue(int fieldNo, object value)
	{
		foreach ( SpecialOptionTable data in SpecialOptionTableManager.instance.data )
		{
      var val = data.GetValueAtIndex(fieldNo);
			// String comparison, so the boxed byte level 3 matches "3"; a null row or an invalid
			// field number throws.
			if( val.ToString() == value.ToString() ){
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// 指定したフィールド番号、フィールド値のインデックスを返します
	/// </summary>
	/// <returns>The index.</returns>
	/// <param name="fieldNo">Field no.</param>
	/// <param name="value">Value.</param>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		SpecialOptionTable[] data = SpecialOptionTableManager.instance.data;

		for ( int i = 0; i < data.Length; ++i ) {

			if ( data[i] == null ) continue;

			var val = data[i].GetValueAtIndex(fieldNo);
			if ( val.ToString() == value.ToString() ) {
				return i;
			}
		}
		return -1;
	}


	/// <summary>
	/// データをキャッシュとして保存
	/// </summary>
	public void SaveDataCache() {
		var json = UtilFunc.JsonSerialize(_data);

		//	ファイル名を取得
		string key = GetCacheFileName();

		//	データベースに保存
		ES2.Save (json, key);
	}

	/// <summary>
	/// データをキャッシュから読み込み
	/// </summary>
	public void LoadDataCache() {

		//	ファイル名を取得
		string key = GetCacheFileName();

		//	キーが存在しない
		if ( !ES2.Exists(key) ) {
			return;
		}

		//	ファイルの取得
		var json = ES2.Load<string>(key);

		// Cached rows replace the bundle data for the rest of this instance's life.
		_data = UtilFunc.JsonDeserialize<SpecialOptionTable[]>(json);
	}

	/// <summary>
	/// キャッシュは存在するか
	/// </summary>
	/// <returns>The have data cache.</returns>
	public bool IsHaveDataCache()
	{
		//	ファイル名を取得
		string key = GetCacheFileName();

		return ES2.Exists(key);
	}

	/// <summary>
	/// キャッシュファイル名を取得
	/// </summary>
	/// <returns>The cache file name.</returns>
	string GetCacheFileName() {
		// The key is fixed, so the cache is shared regardless of language.
		string cachename = "SpecialOptionTable_CN";
		return cachename;
	}
}
