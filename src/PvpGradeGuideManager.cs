/*
 * Serves the PvP grade progression table, where each row names a grade and the attack count it
 * needs. Rows can be read by position in either direction, by exact attack count, or as the first
 * row in array order above a given count. The table loads from an asset bundle for the configured
 * language on first access, falls back to Chinese_CN, and reloads through OnUnload when the
 * language changes. The cache methods store _data as JSON through ES2 under a key that does not
 * depend on the language.
 */
using UnityEngine;

/// <summary>
/// PvPランク進捗表(pvpgradeguide)テーブル
/// </summary>
public class PvPGradeGuideManager : ScriptableObject
{

	/// <summary>
	/// シングルトン用staticインスタンス変数
	/// </summary>
	static PvPGradeGuideManager _instance;

	[SerializeField] PvPGradeGuide[] _data = new PvPGradeGuide[0];

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public PvPGradeGuideManager()
	{
	}

	public PvPGradeGuide GetDataByIndex(int index, bool isDescending = false)
	{
		// Ascending mode returns data[index]; descending mode counts down from the end, so with 3
		// rows index 0 gives the last row and index 2 the first. An index outside the range
		// returns null.
		int count = 0;

		if (isDescending)
		{
			count = data.Length - 1;
		}

		foreach (PvPGradeGuide guide in data)
		{
			if (count == index)
				return guide;

			if (isDescending)
			{
				count--;
			}
			else
			{
				count++;
			}
		}

		return null;
	}

	public PvPGradeGuide GetDataByAttackCount(int needAttackCount)
    {
		int count = data.Length;
		for (int i = 0; i < count; i++)
		{
			// Exact match only; a count between two rows returns null.
			if (data[i].needAttackCount == needAttackCount)
			{
				return data[i];
			}
		}

		return null;
	}

	public PvPGradeGuide GetNextDataByAttackCount(int needAttackCount)
	{
		int count = data.Length;
		for (int i = 0; i < count; i++)
		{
			// Returns the first row in array order whose needAttackCount is larger, or null if
			// none is.
			if (data[i].needAttackCount > needAttackCount)
			{
				return data[i];
			}
		}

		return null;
	}

	/// <summary>
	/// テーブルへのアクセスを提供する
	/// </summary>
	public PvPGradeGuide[] data
	{
		get { return _data; }
	}

	public static PvPGradeGuideManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	static PvPGradeGuideManager LoadInstance()
	{
		if (_instance == null)
		{
			// Tries the configured language, then Chinese_CN, and subscribes OnUnload only when a
			// table loaded.
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);

			// Fallback
			if (_instance == null)
			{
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
			}

			// リソースキャッシュ開放用
			if (_instance != null)
			{
				EventGenerator.instance.OnUpdateLanguage += new EventGenerator.DelegateUpdateLanguage(_instance.OnUnload);
			}
		}

		return _instance;
	}

	static PvPGradeGuideManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		// Chinese_CN uses the bare name; any other language appends its enum name.
		string resourceName = (language == VALRITOLanguage.Chinese_CN)
							? "pvpgradeguide_cn"
							: "pvpgradeguide_cn" + language;

		string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", resourceName);

		return ResourceManager.LoadResourceFromAssetBundle<PvPGradeGuideManager>(path, resourceName);
	}

	/// <summary>
	/// GetData
	/// </summary>
	public static PvPGradeGuide GetData(int id)
	{
		foreach (PvPGradeGuide data in PvPGradeGuideManager.instance.data)
		{
			if (data.gradeId == id)
			{
				return data;
			}
		}

		return null;
	}

	/// <summary>
	/// GetDataAtIndex
	/// </summary>
	public static PvPGradeGuide GetDataAtIndex(int index)
	{
		if (index < 0 || index >= PvPGradeGuideManager.instance.data.Length)
		{
			return null;
		}

		return PvPGradeGuideManager.instance.data[index];
	}

	/// <summary>
	/// GetDataWithValue
	/// </summary>
	public static PvPGradeGuide GetDataWithValue(int fieldNo, object value)
	{
		foreach (PvPGradeGuide data in PvPGradeGuideManager.instance.data)
		{
			object getValue = data.GetValueAtIndex(fieldNo);
			// The comparison is on ToString text; value must not be null.
			if (getValue.ToString() == value.ToString())
			{
				return data;
			}
		}

		return null;
	}

	/// <summary>
	/// GetIndexWithValue
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		PvPGradeGuide[] dataList = PvPGradeGuideManager.instance.data;
		for (int i = 0; i < dataList.Length; i++)
		{
			if (dataList[i] == null)
			{
				continue;
			}

			object getValue = dataList[i].GetValueAtIndex(fieldNo);
			if (getValue.ToString() == value.ToString())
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
		if (_instance != null)
		{
			// Unsubscribes through _instance while it is still set, clears it, frees unused assets
			// and reloads for the new language.
			EventGenerator.instance.OnUpdateLanguage -= new EventGenerator.DelegateUpdateLanguage(_instance.OnUnload);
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
		string buffer = UtilFunc.JsonSerialize(_data);
		string saveFileName = GetCacheFileName();
		ES2.Save(buffer, saveFileName);
	}

	/// <summary>
	/// Load Data
	/// </summary>
	public void LoadDataCache()
	{
		string saveFileName = GetCacheFileName();
		if (ES2.Exists(saveFileName) == false)
		{
			return;
		}

		string buffer = ES2.Load<string>(saveFileName);
		_data = UtilFunc.JsonDeserialize<PvPGradeGuide[]>(buffer);
	}

	/// <summary>
	/// IsHaveDataCache
	/// </summary>
	public bool IsHaveDataCache()
	{
		string saveFileName = GetCacheFileName();
		return ES2.Exists(saveFileName);
	}

	/// <summary>
	/// GetCacheFileName
	/// </summary>
	string GetCacheFileName()
	{
		// The same key is used for every language.
		string buffer = "PvPGradeGuide" + "_CN";
		return buffer;
	}

}
