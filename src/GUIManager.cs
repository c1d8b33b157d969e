using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The window manager of the game scene: it makes each window from its view (ResourceManager.GetPathGUI)
/// the first time it is asked for, under the UI anchor and closed, keeps one instance of each
/// WindowType, and opens and closes them by type. It also holds the scene-wide GUI helpers
/// (tutorial, dungeon, reward and compose direction, touch effects), the visit mode of the lobby and
/// the lobby models of the played team.
/// </summary>
public class GUIManager : MonoBehaviour
{
	private static GUIManager _instance;

	public static GUIManager instance
	{
		get { return _instance; }
	}

	/// <summary>
	/// The camera that draws the UI; its first child is the anchor the windows hang under.
	/// </summary>
	public static UICamera uiCamera
	{
		get { return _instance._uiCamera; }
	}

	/// <summary>
	/// The anchor the windows hang under, kept for objects made outside a window.
	/// </summary>
	public static Transform anchorTransform;

	public static GameObject anchorGameObject
	{
		get { return anchorTransform == null ? null : anchorTransform.gameObject; }
	}

	[SerializeField]
	private UIRoot uiRoot;
	[SerializeField]
	private UICamera _uiCamera;

	public UIAnchor uiAnchor;
	public TutorialGUIManager tutorialGUIManager;
	public DungeonGUIManager dungeonGUIManager;
	public RewardDirectGUIManager rewardManager;
	public ComposeDirectMananger composeDirectManager;
	public TouchEffectManager touchEffectManager;
	public readonly MenuNotifyManager menuNotifyManager = new MenuNotifyManager();

	/// <summary>
	/// The windows that sit in the scene rather than in views of their own (WidgetGUIPrefabs);
	/// they are registered by their type on Awake.
	/// </summary>
	[SerializeField]
	private WidgetGUIPrefabs widgetGUIPrefabs;

	/// <summary>
	/// The scale lobby models are shown at.
	/// </summary>
	[SerializeField]
	private Vector3 lobbyModelScale = Vector3.one;

	/// <summary>
	/// The height of the UI root, in UI units.
	/// </summary>
	[SerializeField]
	private float uiRootHeight = 720f;

	/// <summary>
	/// The size of the tutorial's screen, in UI units.
	/// </summary>
	public float uiTutoWidth = 1280f;
	public float uiTutoHeight = 720f;

	private static readonly WindowType[] gameEventWindows = { WindowType.Dialog, WindowType.DungeonResult, WindowType.GameOver, WindowType.PauseInGameGUI };

	/// <summary>
	/// One instance of each window type made so far.
	/// </summary>
	private readonly Dictionary<WindowType, WindowGUI> registeredWindows = new Dictionary<WindowType, WindowGUI>();
	/// <summary>
	/// The windows SetActiveForDirect(false) switched off, to switch back on after the direction.
	/// </summary>
	private readonly List<WindowGUI> windowsOffForDirect = new List<WindowGUI>();

	/// <summary>
	/// Lobby models of the played team by creature instance id.
	/// </summary>
	public readonly Dictionary<long, GameObject> memberModels = new Dictionary<long, GameObject>();

	public bool isLoading;
	public bool isContentAlram;
	public bool isNeedBackHeroDetail;
	/// <summary>
	/// A package shop popup the lobby shows when it opens next (-1 for none).
	/// </summary>
	public int packagePopupID = -1;

	public VisitMode visitMode = VisitMode.None;
	/// <summary>
	/// The visit mode to enter once the lobby of the visited lord has been received.
	/// </summary>
	public VisitMode visitReserveMode = VisitMode.None;
	public long visitingLordID = -1;

	public bool isActiveOffDirect
	{
		get { return windowsOffForDirect.Count > 0; }
	}

	public GameObject UIRootGameObject
	{
		get { return uiRoot == null ? null : uiRoot.gameObject; }
	}

	/// <summary>
	/// The UI screen size in UI units: the root's fixed height and the width of the screen's ratio.
	/// </summary>
	public float uiHeight
	{
		get { return uiRootHeight; }
	}

	public float uiWidth
	{
		get { return uiHeight * Screen.width / Screen.height; }
	}

	public GameGUI uiGameGUI
	{
		get { return GetWindow(WindowType.GameGUI) as GameGUI; }
	}

	public BattleInfoGUI uibattleInfo
	{
		get { return GetWindow(WindowType.BattleInfoGUI) as BattleInfoGUI; }
	}

	public StrategyInfoGUI uiStrategyInfo
	{
		get { return GetWindow(WindowType.StrategyInfoGUI) as StrategyInfoGUI; }
	}

	#region MonoBehaviour

	void Awake()
	{
		_instance = this;
		anchorTransform = uiAnchor.transform;
		if (widgetGUIPrefabs != null)
		{
			registeredWindows[WindowType.WidgetGUIPrefabs] = widgetGUIPrefabs;
		}
	}

	void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}

	#endregion

	#region Windows

	/// <summary>
	/// The window of the type, made closed from its view on first use; null when the type has no
	/// view or is not made here (a game event's window before its Create event, a battle window
	/// outside the dungeon).
	/// </summary>
	public WindowGUI GetWindow(WindowType windowType)
	{
		WindowGUI window;
		if (registeredWindows.TryGetValue(windowType, out window))
		{
			if (window != null)
			{
				return window;
			}
			// Destroyed since (a scene change or a GUI Destory event): made anew.
			registeredWindows.Remove(windowType);
		}

		// The game events' windows are made by UnionGUIPrefabs on their Create event (null until then, as
		// it checks), the battle's windows only in the dungeon scene.
		if (System.Array.IndexOf(gameEventWindows, windowType) >= 0 || (IsBattleWindow(windowType) && GameApp.instance.gameSceneType != GameSceneType.Dungeon))
		{
			return null;
		}
		return CreateGUI<WindowGUI>(windowType, uiAnchor.transform);
	}

	private static bool IsBattleWindow(WindowType windowType)
	{
		string path = ResourceManager.GetPathGUI(windowType);
		return path != null && path.StartsWith("DungeonGroup/");
	}

	/// <summary>
	/// The scene move (GameApp.SetGameSceneType): into a dungeon the lobby's windows close; out of it the
	/// battle's windows go.
	/// </summary>
	public void ChangeSceneWindows(GameSceneType sceneType)
	{
		foreach (WindowType windowType in new List<WindowType>(registeredWindows.Keys))
		{
			WindowGUI window = registeredWindows[windowType];
			if (window == null)
			{
				continue;
			}
			if (sceneType == GameSceneType.Dungeon)
			{
				string path = ResourceManager.GetPathGUI(windowType);
				if (path != null && path.StartsWith("LobbyGroup/"))
				{
					window.CloseWindow();
				}
			}
			else if (IsBattleWindow(windowType))
			{
				registeredWindows.Remove(windowType);
				Destroy(window.gameObject);
			}
		}
	}

	public T GetWindow<T>(WindowType windowType) where T : WindowGUI
	{
		return GetWindow(windowType) as T;
	}

	/// <summary>
	/// Makes the window of the type from its view under the parent, closed, and registers it as the
	/// window of that type (replacing an earlier one). Null when the type has no view.
	/// </summary>
	public T CreateGUI<T>(WindowType windowType, Transform parent) where T : WindowGUI
	{
		string path = ResourceManager.GetPathGUI(windowType);
		if (string.IsNullOrEmpty(path))
		{
			Debug.LogWarning("GUIManager: no view for window " + windowType);
			return null;
		}

		GameObject go = ResourceManager.CreateGUIPrefab(path, parent.gameObject);
		if (go == null)
		{
			Debug.LogWarning("GUIManager: view not found: " + path);
			return null;
		}

		T window = go.GetComponent<T>();
		if (window == null)
		{
			Debug.LogWarning("GUIManager: the view " + path + " has no " + typeof(T).Name);
			Destroy(go);
			return null;
		}

		go.SetActive(false);
		registeredWindows[windowType] = window;
		return window;
	}

	public void OpenWindow(WindowType windowType)
	{
		OpenAndReturnWindow(windowType);
	}

	public WindowGUI OpenAndReturnWindow(WindowType windowType)
	{
		WindowGUI window = GetWindow(windowType);
		if (window != null)
		{
			window.OpenWindow();
		}
		return window;
	}

	/// <summary>
	/// Closes the window of the type if one has been made.
	/// </summary>
	public void CloseWindow(WindowType windowType)
	{
		WindowGUI window;
		if (registeredWindows.TryGetValue(windowType, out window) && window != null)
		{
			window.CloseWindow();
		}
	}

	public bool IsOpen(WindowType windowType)
	{
		WindowGUI window;
		return registeredWindows.TryGetValue(windowType, out window) && window != null && window.isOpened;
	}

	/// <summary>
	/// Off: the open windows are switched off for a full-screen direction (gacha, compose). On:
	/// the windows switched off come back.
	/// </summary>
	public void SetActiveForDirect(bool isActive)
	{
		if (isActive)
		{
			foreach (WindowGUI window in windowsOffForDirect)
			{
				if (window != null)
				{
					window.gameObject.SetActive(true);
				}
			}
			windowsOffForDirect.Clear();
			return;
		}

		foreach (WindowGUI window in registeredWindows.Values)
		{
			if (window != null && window.isOpened && !windowsOffForDirect.Contains(window))
			{
				window.gameObject.SetActive(false);
				windowsOffForDirect.Add(window);
			}
		}
	}

	/// <summary>
	/// The windows of a stage's game events, which UnionGUIPrefabs makes once per stage, go with
	/// the stage: destroyed, to be made anew for the next one.
	/// </summary>
	public void DisposeGameEventGUI()
	{
		foreach (WindowType windowType in gameEventWindows)
		{
			WindowGUI window;
			if (registeredWindows.TryGetValue(windowType, out window))
			{
				registeredWindows.Remove(windowType);
				if (window != null)
				{
					Destroy(window.gameObject);
				}
			}
		}
	}

	#endregion

	#region Visit

	/// <summary>
	/// While a visit lasts the heroes and the team (the PvP team for a PvP visit) read the visited
	/// lord's visit caches; VisitMode.None brings back the player's own.
	/// </summary>
	public void SetVisitMode(VisitMode mode, long lordID = -1)
	{
		visitMode = mode;
		visitingLordID = lordID;
		bool isVisit = mode != VisitMode.None;
		bool isPvpVisit = mode == VisitMode.PVP || mode == VisitMode.PVPResult;
		InventoryCreatureManager.instance.SetVisitMode(isVisit, lordID);
		AttackTeamManager.instance.SetVisitMode(isVisit && !isPvpVisit, lordID);
		PVPManager.instance.visiteePVPTeam.SetVisitMode(isPvpVisit, lordID);
	}

	#endregion

	#region Lobby models

	/// <summary>
	/// Lobby models are shown at the lobby's model scale; set on the loaded prefab.
	/// </summary>
	public void AddModelScale(GameObject model)
	{
		if (model != null)
		{
			model.transform.localScale = lobbyModelScale;
		}
	}

	/// <summary>
	/// Makes the lobby model of a team member (replacing its old one), kept under this object.
	/// </summary>
	public void CreateCreatureModel(InventoryCreatureData data)
	{
		if (data == null)
			return;

		RemoveMemberModel(data.instanceId);

		GameObject model = ResourceManager.CreateCreaturePrefabInLobby(data.dataId, true, true, null, null, data);
		if (model == null)
			return;

		model.transform.parent = transform;
		memberModels[data.instanceId] = model;
	}

	public GameObject GetMemberModel(long instanceID)
	{
		GameObject model;
		memberModels.TryGetValue(instanceID, out model);
		return model;
	}

	public void RemoveMemberModel(long instanceID)
	{
		GameObject model;
		if (memberModels.TryGetValue(instanceID, out model))
		{
			memberModels.Remove(instanceID);
			if (model != null)
			{
				Destroy(model);
			}
		}
	}

	/// <summary>
	/// Takes every member model back under this object from the lobby slot it was shown in.
	/// </summary>
	public void AllMoveParentMemberModel()
	{
		foreach (GameObject model in memberModels.Values)
		{
			if (model != null)
			{
				model.transform.parent = transform;
			}
		}
	}

	#endregion
}
