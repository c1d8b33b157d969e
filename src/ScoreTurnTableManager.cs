/*
 * Turns the score turn table into grade thresholds for a stage. Each row holds a fraction per, and
 * GetScoreGrades scales these fractions by the stage's total turns. The table loads once from the
 * scoreturntable_cn asset bundle on first access of instance, and it can be saved to or restored
 * from an ES2 key as JSON.
 */
using UnityEngine;

public class ScoreTurnTableManager : ScriptableObject
{
	static ScoreTurnTableManager _instance = null;

    [SerializeField] ScoreTurnTable[] _data = new ScoreTurnTable[0];
	public ScoreTurnTable[] data { get { return _data; } }

	/// <summary>
	/// Returns one threshold per row, in table order. Each threshold is per times totalTurn rounded
	/// by Mathf.RoundToInt. The second loop then forces the values to rise strictly, working left
	/// to right on values it has already adjusted. For example, per {0.3, 0.5, 0.6} with 4 turns
	/// gives {1, 2, 2} and then {1, 2, 3}. Per {0.3, 0.4} with 1 turn gives {0, 0} and then {0, 1}.
	/// </summary>
	public int[] GetScoreGrades(int totalTurn)
	{
		int[] scoreGrades = new int[data.Length];
		for (int i = 0; i < data.Length; ++i)
		{
			scoreGrades[i] = Mathf.RoundToInt(data[i].per * totalTurn);
		}
		
		// Stops at Length - 1 so that i + 1 stays in range. An empty table skips both loops and
		// returns an empty array.
		for (int i = 0; i < scoreGrades.Length - 1; ++i)
		{
			if (scoreGrades[i] >= scoreGrades[i + 1])
			{
				scoreGrades[i + 1] = scoreGrades[i] + 1;
			}
		}
		
		return scoreGrades;
	}
	
	public static ScoreTurnTableManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	
	static ScoreTurnTableManager LoadInstance()
	{
		if( _instance == null )
		{
			string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "scoreturntable_cn");
    		_instance = ResourceManager.LoadResourceFromAssetBundle<ScoreTurnTableManager>(assetBundlePath, "scoreturntable_cn");
		}

		return _instance;
	}


	public static ScoreTurnTable GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
				
		return null;
	}


	public static ScoreTurnTable GetDataWithValue(int fieldNo, object value)
	{
		foreach (ScoreTurnTable data in instance.data)
		{
			object checkValue = data.GetValueAtIndex(fieldNo);
			if (checkValue.ToString() == value.ToString())
			{
				return data;
			}
		}
		
		return null;
	}
		
	/// <summary>
	/// Skips null rows and returns the first matching position, or -1.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		ScoreTurnTable[] dataTable = instance.data;
		
		for (int i = 0; i < dataTable.Length; ++i)
		{
			if (dataTable[i] == null) continue;
			
			object checkValue =  dataTable[i].GetValueAtIndex(fieldNo);		
			if (checkValue.ToString() == value.ToString())
			{
				return i;
			}
		}
		
		return -1;
	}
	
	public void SaveDataCache()
	{
        string jsonData = UtilFunc.JsonSerialize(_data);
        string keyName = GetCacheFileName();
        
		ES2.Save(jsonData, keyName);
	}
	
	public void LoadDataCache()
	{
        string keyName = GetCacheFileName();
		if (!ES2.Exists(keyName))
			return;
		
		string jsonData = ES2.Load<string>(keyName);
		_data = UtilFunc.JsonDeserialize<ScoreTurnTable[]>(jsonData);
	}
	
	public bool IsHaveDataCache()
	{
        string keyName = GetCacheFileName();
		return ES2.Exists(keyName);
	}
  
    string GetCacheFileName()
    {
		string keyName = "ScoreTurnTable_CN";
    
        return keyName;
    }
}
