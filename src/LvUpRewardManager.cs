using UnityEngine;

/// <summary>
/// The level-up package table, one shared asset loaded on first use from the datatable bundle.
/// </summary>
public class LvUpRewardManager : ScriptableObject
{
	private static LvUpRewardManager _instance;

	[SerializeField]
	private LvUpReward[] _data = new LvUpReward[0];

	public static LvUpRewardManager instance
	{
		get
		{
			if (_instance == null)
			{
				string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "lvupreward_cn", false);
				_instance = ResourceManager.LoadResourceFromAssetBundle<LvUpRewardManager>(assetPath, "lvupreward_cn", false);
			}
			return _instance;
		}
	}

	/// <summary>The row at index in table order; null out of range.</summary>
	public static LvUpReward GetDataAtIndex(int index)
	{
		LvUpReward[] data = instance._data;
		return 0 <= index && index < data.Length ? data[index] : null;
	}
}
