/*
 * Holds equipment disassembly rows as a lazily loaded asset and answers lookups on them. The
 * static instance property loads the asset from its bundle on first use. GetEquipDisassemble and
 * the generic lookups scan its data array in order and return the first match or null. A second
 * partial part copies the array to and from a local cache entry as JSON.
 */
using UnityEngine;

public partial class EquipDisassembleManager : ScriptableObject {
	[SerializeField]
    EquipDisassemble[] _data = new EquipDisassemble[0];

    /// <summary>
    /// Returns the first row matching all three keys: category and quality are compared through
    /// their enum's int value and grade directly, with null if no row matches. It reads the shared
    /// instance, not the object it is called on.
    /// </summary>
    public EquipDisassemble GetEquipDisassemble(EquipCategory equipCategory, byte equipGrade, EquipQuality equipQuality)
    {
        foreach (var data in instance.data)
		{
            if (data.category != (int)equipCategory) continue;
            if (data.grade != equipGrade) continue ;
            if (data.quality != (int)equipQuality) continue;

            return data;
		}
        return null;
    }

	static EquipDisassembleManager _instance;

    public EquipDisassemble[] data { get { return _data; } }

	public static EquipDisassembleManager instance
	{
		get {
			return LoadInstance();
		}
	}

	static EquipDisassembleManager LoadInstance()
	{
		// The bundle is read only while the reference is null, so a failed load is retried on the
		// next access.
		if( _instance == null )
		{
			string bundleName = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "equipdisassemble_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<EquipDisassembleManager>(bundleName, "equipdisassemble_cn", false);
		}
		return _instance;
	}

	public static EquipDisassemble GetDataAtIndex(int index)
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

	public static EquipDisassemble GetDataWithValue(int fieldNo, object value)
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
public partial class EquipDisassembleManager : ScriptableObject
{
	public void SaveDataCache()
	{
		string data = UtilFunc.JsonSerialize(_data);

		string filename = GetCacheFileName();
		ES2.Save(data, filename);
	}

	/// <summary>
	/// Without a cache entry the bundle data stays in place; otherwise _data is replaced as a
	/// whole.
	/// </summary>
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();

		if( false == ES2.Exists(filename) )
		{
			return;
		}

		string data = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<EquipDisassemble[]>(data);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	string GetCacheFileName()
	{
		string filename = "EquipDisassemble_CN";
		return filename;
	}
}
