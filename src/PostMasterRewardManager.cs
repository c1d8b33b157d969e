/*
 * Loads the post master reward table from one fixed asset as a lazily created singleton and offers
 * static lookups over its rows. Rows are found by array position or by matching a column's printed
 * value. The table does not react to language changes. It can also be written to and restored from
 * a JSON cache under a fixed key.
 */
using pumpkin.db;
using pumpkin.db.ex;
using UnityEngine;

public class PostMasterRewardManager : ScriptableObject
{
    static private PostMasterRewardManager _instance = null;

    [SerializeField]
    private PostMasterReward[] _data = new PostMasterReward[0];
    public PostMasterReward[] data { get { return _data; } }

	
    static public PostMasterRewardManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	static private PostMasterRewardManager LoadInstance()
	{
		// Loads only while no instance is held. A failed load returns null and is retried on the
		// next access.
		if(_instance == null)
		{
			string assetbundleName = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "postmasterreward_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<PostMasterRewardManager>(assetbundleName, "postmasterreward_cn");
		}

		return _instance;
	}

    /// <summary>
    /// Bounds-checked access that returns null instead of throwing for an out-of-range index.
    /// </summary>
    static public PostMasterReward GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }

        return null;
    }

    static public PostMasterReward GetDataWithValue(int fieldNo, object value)
    {
        foreach (var walk in instance.data)
        {
            object target = walk.GetValueAtIndex(fieldNo);
            // Compares string forms, so passing the int 3 matches a mailType of 3. fieldNo must be
            // 0 to 4.
            if(target.ToString() == value.ToString())
            {
                return walk;
            }
        }

        return null;
    }

    /// <summary>
    /// Skips null entries and returns the first matching index, or -1.
    /// </summary>
    static public int GetIndexWithValue(int fieldNo, object value)
    {
        PostMasterReward[] arrayData = instance.data;

        int arrayLength = arrayData.Length;
        for (int i = 0; i < arrayLength; i++)
        {
            if (arrayData[i] == null)
            { 
                continue;
            }
            object target = arrayData[i].GetValueAtIndex(fieldNo);

            if (target.ToString() == value.ToString())
            {
                return i;
            }
        }

        return -1;

    }

	public void SaveDataCache()
	{
		// json
		string json = UtilFunc.JsonSerialize(this.data);
		
		string fileName = GetCacheFileName();
		ES2.Save<string>(json, fileName);
	}
	
	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		
		if(!ES2.Exists(fileName))
		{
			return;
		}
		
		string json = ES2.Load<string>(fileName);
		// Overwrites the loaded rows only when a cache exists under "PostMasterReward_CN".
		this._data = UtilFunc.JsonDeserialize<PostMasterReward[]>(json);			
	}
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		
		return ES2.Exists(fileName);
	}
	
	private string GetCacheFileName()
	{
		string fileName = "PostMasterReward" + "_" + "CN";
		
		return fileName;

	}
}

/// <summary>
/// Adds no members; it uses the base class's static singleton.
/// </summary>
public class PostMasterRewardManager_CN : PostMasterRewardManager
{
}
