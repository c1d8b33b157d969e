/*
 * The rows live in a serialized array; the first read of the instance property loads the table
 * from its asset bundle and caches it for every later read.
 */
using UnityEngine;

/// <summary>
/// Singleton data table of the achievement event guides, loaded from its asset bundle.
/// </summary>
public class AchievEventGuideManager : ScriptableObject
{
	private static AchievEventGuideManager _instance;

	[SerializeField]
	private AchievEventGuide[] _data = new AchievEventGuide[0];
	public AchievEventGuide[] data
	{
		get { return _data; }
	}

	public static AchievEventGuideManager instance
	{
		get { return LoadInstance(); }
	}

	private static AchievEventGuideManager LoadInstance()
	{
		// If the load gives null, _instance stays null and the next access tries the bundle again.
		if (_instance == null)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "achieveventguide_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<AchievEventGuideManager>(assetPath, "achieveventguide_cn", false);
		}
		return _instance;
	}
}
