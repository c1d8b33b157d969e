/*
 * ExpeditionLevelTable holds one CSV row: an id, two byte columns, four float columns, two int
 * columns and an icon string. ReadData fills it, GetValueAtIndex returns a column by position, and
 * CopyTo copies it. ExpeditionLevelTableManager loads an array of these rows once from the
 * "expeditionleveltable_cn" asset bundle and keeps it in a static field. Rows are looked up by
 * position or by string comparison of a chosen column. The array can also be saved to ES2 as JSON
 * and loaded back.
 */
using UnityEngine;

[System.Serializable]
public class ExpeditionLevelTable
{
	/// <summary>
	/// Column positions, matching the GetField indexes in ReadData and the GetValueAtIndex cases.
	/// </summary>
	public const byte iId = 0;	// #Id
	public const byte iExpeditionLevel = 1;	// #ExpeditionLevel
	public const byte iSlot = 2;	// #Slot
	public const byte iNormalReward = 3;	// #NormalReward
	public const byte iPlusReward = 4;	// #PlusReward
	public const byte iCompleteCost = 5;	// #CompleteCost
	public const byte iArtifact = 6;	// #Artifact
	public const byte iTubeSlot = 7;	// #TubeSlot
	public const byte iShipHp = 8;	// #ShipHp
	public const byte iIcon = 9;	// #Icon

	[SerializeField]
	private int _id;

	[SerializeField]
	private byte _expeditionLevel;

	[SerializeField]
	private byte _slot;

	[SerializeField]
	private float _normalReward;

	[SerializeField]
	private float _plusReward;

	[SerializeField]
	private float _completeCost;

	[SerializeField]
	private float _artifact;

	[SerializeField]
	private int _tubeSlot;

	[SerializeField]
	private int _shipHp;

	[SerializeField]
	private string _icon;

	public int id { get { return _id; } set { _id = value; } }
	public byte expeditionLevel { get { return _expeditionLevel; } set { _expeditionLevel = value; } }
	public byte slot { get { return _slot; } set { _slot = value; } }
	public float normalReward { get { return _normalReward; } set { _normalReward = value; } }
	public float plusReward { get { return _plusReward; } set { _plusReward = value; } }
	public float completeCost { get { return _completeCost; } set { _completeCost = value; } }
	public float artifact { get { return _artifact; } set { _artifact = value; } }
	public int tubeSlot { get { return _tubeSlot; } set { _tubeSlot = value; } }
	public int shipHp { get { return _shipHp; } set { _shipHp = value; } }
	public string icon { get { return _icon; } set { _icon = value; } }

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// Nothing is assigned for a null reader or an empty record, so earlier values remain.
		if (reader == null || reader.IsRecordEmpty())
			return;

		// The id column goes through DataFunc.ConvertHexU32; every other column uses a typed
		// GetField.
		id = DataFunc.ConvertHexU32(reader.GetField(0));
		// Byte columns, so their values have to lie between 0 and 255.
		expeditionLevel = reader.GetField<byte>(1);
		slot = reader.GetField<byte>(2);
		// Four float columns in a row; their positions 3 to 6 match the constants above.
		normalReward = reader.GetField<float>(3);
		plusReward = reader.GetField<float>(4);
		completeCost = reader.GetField<float>(5);
		artifact = reader.GetField<float>(6);
		tubeSlot = reader.GetField<int>(7);
		shipHp = reader.GetField<int>(8);
		icon = reader.GetField<string>(9);
	}

	/// <summary>
	/// Boxes the field at the given position, or returns null outside 0 to 9.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
			case 0: return id;
			case 1: return expeditionLevel;
			case 2: return slot;
			case 3: return normalReward;
			case 4: return plusReward;
			case 5: return completeCost;
			case 6: return artifact;
			case 7: return tubeSlot;
			case 8: return shipHp;
			case 9: return icon;
			default: return null;
		}
	}

	/// <summary>
	/// Copies all ten fields into other, which must be non-null.
	/// </summary>
	public void CopyTo(ExpeditionLevelTable other)
	{
		other.id = id;
		other.expeditionLevel = expeditionLevel;
		other.slot = slot;
		other.normalReward = normalReward;
		other.plusReward = plusReward;
		other.completeCost = completeCost;
		other.artifact = artifact;
		other.tubeSlot = tubeSlot;
		other.shipHp = shipHp;
		other.icon = icon;
	}
}



public class ExpeditionLevelTableManager : ScriptableObject
{
	/// <summary>
	/// Null until the first read of instance, and still null after a failed bundle load, in which
	/// case the next read retries.
	/// </summary>
	private static ExpeditionLevelTableManager _instance = null;

	[SerializeField]
	private ExpeditionLevelTable[] _data = new ExpeditionLevelTable[0];

	public ExpeditionLevelTable[] data { get { return _data; } }
	public static ExpeditionLevelTableManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	private static ExpeditionLevelTableManager LoadInstance()
	{
		// Loads only on first use; later calls return the cached object.
		if (_instance == null)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "expeditionleveltable_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<ExpeditionLevelTableManager>(assetPath, "expeditionleveltable_cn", false);
		}
		return _instance;
	}

	/// <summary>
	/// Bounds-checked, giving null for an index below 0 or at or past Length.
	/// </summary>
	public static ExpeditionLevelTable GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
		return null;
	}

	/// <summary>
	/// Compares ToString texts. For example, fieldNo 1 with value 3 matches the first row whose
	/// expeditionLevel prints as "3".
	/// </summary>
	public static ExpeditionLevelTable GetDataWithValue(int fieldNo, object value)
	{
		foreach (var data in instance.data)
		{
			var targetValue = data.GetValueAtIndex(fieldNo);
			if (targetValue.ToString() == value.ToString())
				return data;
		}
		return null;
	}

	/// <summary>
	/// Like GetDataWithValue, but it returns the position, skips null rows and gives -1 on no
	/// match.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		var data = instance.data;
		for (int i = 0; i < data.Length; ++i)
		{
			if (data[i] == null)
				continue;
			var targetValue = data[i].GetValueAtIndex(fieldNo);
			if (targetValue.ToString() == value.ToString())
				return i;
		}
		return -1;
	}

	/// <summary>
	/// Overwrites whatever was saved earlier under the same key.
	/// </summary>
	public void SaveDataCache()
	{
		string dataString = UtilFunc.JsonSerialize(_data);
		string cachePath = GetCacheFileName();
		ES2.Save<string>(dataString, cachePath);
	}

	/// <summary>
	/// Returns early when no cache exists, leaving _data untouched.
	/// </summary>
	public void LoadDataCache()
	{
		string cachePath = GetCacheFileName();
		if (!ES2.Exists(cachePath))
			return;

		string dataString = ES2.Load<string>(cachePath);
		_data = UtilFunc.JsonDeserialize<ExpeditionLevelTable[]>(dataString);
	}

	public bool IsHaveDataCache()
	{
		string cachePath = GetCacheFileName();
		return ES2.Exists(cachePath);
	}

	/// <summary>
	/// Fixed key used by all three cache methods.
	/// </summary>
	private string GetCacheFileName()
	{
		string cacheFileName = "ExpeditionLevelTable_CN";
		return cacheFileName;
	}
}

// Subclass for language CN
public class ExpeditionLevelTableManager_CN : ExpeditionLevelTableManager
{

}
