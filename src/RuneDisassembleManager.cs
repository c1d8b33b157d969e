/*
 * Holds rune disassembly rows as a lazily loaded asset and answers lookups on them. The static
 * instance property loads the asset from its bundle on first use. GetRuneDisassemble and the
 * generic lookups scan its data array in order and return the first match or null. A second
 * partial part copies the array to and from a local cache entry as JSON.
 */
using UnityEngine;

public partial class RuneDisassembleManager : ScriptableObject {
	[SerializeField]
    RuneDisassemble[] _data = new RuneDisassemble[0];

    /// <summary>
    /// Returns the first row matching all three keys: category and quality through their enum's int
    /// value and grade directly, or null if none matches. It reads the shared instance, not the
    /// object it is called on.
    /// </summary>
    public RuneDisassemble GetRuneDisassemble(RuneCategory RuneCategory, byte RuneGrade, RuneQuality RuneQuality)
    {
        foreach (var data in instance.data)
		{
            if (data.category != (int)RuneCategory) continue;
            if (data.grade != RuneGrade) continue ;
            if (data.quality != (int)RuneQuality) continue;

            return data;
		}
        return null;
    }

	static RuneDisassembleManager _instance;

    public RuneDisassemble[] data { get { return _data; } }

	public static RuneDisassembleManager instance
	{
		get {
			return LoadInstance();
		}
	}

	static RuneDisassembleManager LoadInstance()
	{
		// The asset is loaded only while the reference is null, so a failed load is retried on the
		// next access.
		if( _instance == null )
		{
			string bundleName = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "Runedisassemble_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<RuneDisassembleManager>(bundleName, "Runedisassemble_cn", false);
		}
		return _instance;
	}

	public static RuneDisassemble GetDataAtIndex(int index)
	{
		if( index >= 0 && index < instance.data.Length )
		{
			return instance.data[index];
		}
		else
		{
			return null;
		}
	}

	public static RuneDisassemble GetDataWithValue(int fieldNo, object value)
	{
		foreach( var data in instance.data)
		{
			object v = data.GetValueAtIndex(fieldNo);
			if( v.ToString() == value.ToString() ) return data;
		}

		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		var arrData = instance.data;

		for( int i = 0 ; i < arrData.Length ; ++i )
		{
			if( arrData[i] == null ) continue;

			object v = arrData[i].GetValueAtIndex(fieldNo);
			if( v.ToString() == value.ToString() ) return i;
		}
		
		return -1;
	}
}

//database cache (start with cache)
public partial class RuneDisassembleManager : ScriptableObject
{
	public void SaveDataCache()
	{
		string data = UtilFunc.JsonSerialize(_data);

		string filename = GetCacheFileName();
		ES2.Save(data, filename);
	}

	/// <summary>
	/// Without a cache entry the bundle rows stay in place; otherwise _data is replaced as a whole.
	/// </summary>
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();

		if( false == ES2.Exists(filename) )
		{
			return;
		}

		string data = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<RuneDisassemble[]>(data);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	string GetCacheFileName()
	{
		string filename = "RuneDisassemble_CN";
		return filename;
	}
}
