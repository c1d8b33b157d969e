using UnityEngine;

/// <summary>
/// One step (sub quest) of a lobby guide quest: the quest it belongs to and its number in it, its
/// title, the clear condition (clearType, a GuideQuestSubClearType, with its two values), the
/// tutorial it links to and the shop entry given as its reward.
/// </summary>
[System.Serializable]
public class LobbyQuestSub
{
	[SerializeField]
	private int _questSubId;
	[SerializeField]
	private int _questId;
	[SerializeField]
	private int _num;
	[SerializeField]
	private int _questTitle;
	[SerializeField]
	private int _clearType;
	[SerializeField]
	private int _clearValue01;
	[SerializeField]
	private int _clearValue02;
	[SerializeField]
	private int _linkTutorial;
	[SerializeField]
	private int _rewardShopId;

	public int questSubId { get { return _questSubId; } }
	public int questId { get { return _questId; } }
	public int num { get { return _num; } }
	public int questTitle { get { return _questTitle; } }
	public int clearType { get { return _clearType; } }
	public int clearValue01 { get { return _clearValue01; } }
	public int clearValue02 { get { return _clearValue02; } }
	public int linkTutorial { get { return _linkTutorial; } }
	public int rewardShopId { get { return _rewardShopId; } }
}

/// <summary>
/// The sub quest table, loaded once from the "lobbyquestsub_cn" bundle; its rows stand in the
/// order the guide quest walks them.
/// </summary>
public class LobbyQuestSubManager : ScriptableObject
{
	private static LobbyQuestSubManager _instance = null;
	[SerializeField]
	private LobbyQuestSub[] _data = new LobbyQuestSub[0];
	public LobbyQuestSub[] data { get { return _data; } }
	public static LobbyQuestSubManager instance { get { return LoadInstance(); } }

	private static LobbyQuestSubManager LoadInstance()
	{
		if(_instance == null)
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "lobbyquestsub_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<LobbyQuestSubManager>(path, "lobbyquestsub_cn");
		}
		return _instance;
	}
}
