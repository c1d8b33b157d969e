using UnityEngine;

/// <summary>
/// ガチャ装備セット
/// </summary>
public class SpecialGachaListManager : ScriptableObject
{

	/// <summary>
	/// インスタンス
	/// </summary>
	private static SpecialGachaListManager _instance;

	/// <summary>
	/// レベル設定データ
	/// </summary>
	[SerializeField]
	private SpecialGachaList[]	_data = new SpecialGachaList[0];

	/// <summary>
	/// データ
	/// </summary>
	public SpecialGachaList[] data
	{
		get { return this._data; }
	}

	/// <summary>
	/// データテーブルのインスタンス
	/// </summary>
	public static SpecialGachaListManager instance
	{
		get { return LoadInstance(); }
	}

	/// <summary>
	/// データテーブルのインスタンスを読み込み
	/// </summary>
	private static SpecialGachaListManager LoadInstance()
	{
		//	実体がなかったら生成
		if ( _instance == null )
		{
			// Only the Chinese bundle is loaded here; this table has no language fallback and no
			// reload on language change.
			string name = "specialgachalist_cn";

			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", name);
			_instance = ResourceManager.LoadResourceFromAssetBundle<SpecialGachaListManager>(path, name);
		}

		return _instance;
	}

	/// <summary>
	/// データを取得
	/// </summary>
	public static SpecialGachaList GetDataAtIndex(int index)
	{
		if ( 0 <= index && index < SpecialGachaListManager.instance.data.Length ) {
      return SpecialGachaListManager.instance.data[index];
    }
    return null;
  }

	/// <summary>
	/// データを取得
	/// </summary>
	public static SpecialGachaList GetDataWithValue(int fieldNo, object value)
	{
		foreach ( SpecialGachaList data in SpecialGachaListManager.instance.data )
		{
      var val = data.GetValueAtIndex(fieldNo);
			// Compared as strings; a null row or an unknown field number throws here.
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
		SpecialGachaList[] data = SpecialGachaListManager.instance.data;

		for ( int i = 0; i < data.Length; ++i ) {

			// Null rows are skipped here but not in GetDataWithValue.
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

		// Overwrites the bundle data with the cached rows.
		_data = UtilFunc.JsonDeserialize<SpecialGachaList[]>(json);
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
		// The cache key is fixed, so saving overwrites the previous cache.
		string cachename = "SpecialGachaList_CN";
		return cachename;
	}
}
