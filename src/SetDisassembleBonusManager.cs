/*
 * Holds set disassembly bonus rows as a lazily loaded asset and answers lookups on them. The
 * static instance property loads the asset from its bundle on first use. GetEquipDisassemble and
 * the generic lookups scan its data array in order and return the first match or null. A second
 * partial part copies the array to and from a local cache entry as JSON.
 */
using UnityEngine;

public partial class SetDisassembleBonusManager : ScriptableObject {
	[SerializeField]
    SetDisassembleBonus[] _data = new SetDisassembleBonus[0];

    /// <summary>
    /// Returns the first bonus row whose secretgrade, grade and quality all match, with quality
    /// compared through the enum's int value, or null if none matches. It reads the shared instance
    /// rather than the object it is called on.
    /// </summary>
    public SetDisassembleBonus GetEquipDisassemble(int secretGrade, byte equipGrade, EquipQuality equipQuality)
    {
        foreach (var data in instance.data)
		{
            if (data.secretgrade != secretGrade) continue;
            if (data.grade != equipGrade) continue ;
            if (data.quality != (int)equipQuality) continue;

            return data;
		}
        return null;
    }

	static SetDisassembleBonusManager _instance;

    public SetDisassembleBonus[] data { get { return _data; } }

	public static SetDisassembleBonusManager instance
	{
		get {
			return LoadInstance();
		}
	}

	static SetDisassembleBonusManager LoadInstance()
	{
		// Loading runs only while the reference is null, so a failed load is attempted again on
		// the next access.
		if( _instance == null )
		{
			string bundleName = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "setdisassemblebonus_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<SetDisassembleBonusManager>(bundleName, "setdisassemblebonus_cn", false);
		}
		return _instance;
	}

	public static SetDisassembleBonus GetDataAtIndex(int index)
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

	public static SetDisassembleBonus GetDataWithValue(int fieldNo, object value)
	{
		// Comparison is by string form, so 3 and "3" both match a field holding 3; value must be
		// non-null.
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
public partial class SetDisassembleBonusManager : ScriptableObject
{
	public void SaveDataCache()
	{
		string data = UtilFunc.JsonSerialize(_data);

		string filename = GetCacheFileName();
		ES2.Save(data, filename);
	}

	public void LoadDataCache()
	{
		string filename = GetCacheFileName();

		if( false == ES2.Exists(filename) )
		{
			return;
		}

		string data = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<SetDisassembleBonus[]>(data);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	string GetCacheFileName()
	{
		string filename = "SetDisassembleBonus_CN";
		return filename;
	}
}
