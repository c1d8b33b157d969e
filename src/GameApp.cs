using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Root object of the game scene: it knows which part of the game is running (title and login,
/// lobby, dungeon), moves between them (log out, enter the lobby, load or restore a stage) and
/// quits. It lives across scene loads; the first one made is the only one.
/// </summary>
public class GameApp : MonoBehaviour
{
	/// <summary>
	/// Scene names some handlers use, as the values of the game's scene type.
	/// </summary>
	public static class GameSceneType
	{
		public const global::GameSceneType LoginScene = global::GameSceneType.Login;
		public const global::GameSceneType Lobby = global::GameSceneType.Lobby;
	}

	public static class GAME_SCENE_TYPE
	{
		public const global::GameSceneType LOGIN = global::GameSceneType.Login;
	}

	private static GameApp _instance;

	public static GameApp instance
	{
		get { return _instance; }
	}

	public static bool IsInstanceExist()
	{
		return _instance != null;
	}

	/// <summary>Set once the player has asked to quit.</summary>
	public static bool isQuitingGame { get; private set; }

	/// <summary>
	/// Development builds show extra diagnostics; the Android player build is a release build.
	/// </summary>
	public const bool isDevelopmentBuid = false;

	/// <summary>Lets test tools change unit data while the game runs; off in a player build.</summary>
	[SerializeField]
	private bool _isDebugMode = false;

	public bool isDebugMode
	{
		get { return _isDebugMode; }
	}

	/// <summary>Whether the lobby has already asked the server for potentials this session.</summary>
	public bool isReqPotential = false;

	private global::GameSceneType _gameSceneType = global::GameSceneType.Init;

	public global::GameSceneType gameSceneType
	{
		get { return _gameSceneType; }
	}

	/// <summary>The loading screen of the stage being entered, until the stage has started.</summary>
	private LoadingGUI _stageLoadingGUI;

	#region MonoBehaviour

	void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}

		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// The game scene is ready: its listeners are told, and the title opens.
	/// </summary>
	void Start()
	{
		EventGenerator.instance.UpdateGameSceneEvent(GameSceneEvent.INITED_GAME_SCENE);

		InitializeGame();
		GUIManager.instance.OpenWindow(WindowType.Title);
	}

	void OnApplicationQuit()
	{
		isQuitingGame = true;
	}

	void OnDestroy()
	{
		if (_instance == this)
			_instance = null;
	}

	#endregion

	#region Scene state

	public void SetGameSceneType(global::GameSceneType sceneType)
	{
		_gameSceneType = sceneType;
		// The scene move takes the windows of the scene left.
		if (GUIManager.instance != null)
			GUIManager.instance.ChangeSceneWindows(sceneType);
	}

	/// <summary>
	/// Back to the title before login: the login chain runs in this state.
	/// </summary>
	public void InitializeGame()
	{
		SetGameSceneType(global::GameSceneType.Title);
		isReqPotential = false;
		_stageLoadingGUI = null;
	}

	/// <summary>
	/// Loads every data table of the game (each table manager's shared instance) while the title
	/// is shown, so no table is read for the first time in the middle of play.
	/// </summary>
	public void CreateDataTable()
	{
		const BindingFlags staticPublic = BindingFlags.Public | BindingFlags.Static;
		foreach (Type type in typeof(GameApp).Assembly.GetTypes())
		{
			if (!type.IsSubclassOf(typeof(ScriptableObject)) || type.GetMethod("LoadDataCache") == null)
				continue;

			PropertyInfo tableInstance = type.GetProperty("instance", staticPublic);
			if (tableInstance != null)
				tableInstance.GetValue(null, null);
		}
	}

	/// <summary>
	/// Login is done: the title closes and the main lobby opens.
	/// </summary>
	public void EnterLobby()
	{
		SetGameSceneType(global::GameSceneType.Lobby);
		GUIManager.instance.CloseWindow(WindowType.Title);
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}

	#endregion

	#region Log out and quit

	/// <summary>
	/// Asks the server to end the session; the reply (or no request at all) finishes the logout.
	/// </summary>
	public void LogOut(LogOutType logOutType)
	{
		GameConfig.instance.logOutType = logOutType;

		if (!NetworkManager.instance.SendLogout())
			ProcessLogOut();
	}

	/// <summary>
	/// Ends the session on the client: a running stage is removed, the chat socket closed, the
	/// lord's data (goods, heroes, inventories, friends, genes, masteries, tutorial clears, dungeon
	/// clears, mails, attendance missions, PvP, expeditions, counted limits, first purchases, read
	/// sub stories) and the session's credentials dropped, a server node chosen for after the logout
	/// is taken, the session's windows close and the title opens for the next login.
	/// </summary>
	public void ProcessLogOut()
	{
		if (GameStage.instance != null)
			GameStage.DestroyStage();

		NetworkManager.instance.ChattingLogout();
		NetworkManager.instance.Clear();
		PacketLockManager.instance.Clear();
		LordUserManager.instance.lordUser.Clear();
		LordUserManager.instance.lordData.Clear();
		InventoryCreatureManager.instance.Clear();
		InventoryEquipmentManager.instance.Clear();
		InventoryItemManager.instance.Clear();
		InventoryMonsterManager.instance.Clear();
		InventoryRuneManager.instance.Clear();
		InventorySoulGearManager.instance.Clear();
		InventoryCostumeManager.instance.Clear();
		FriendManager.instance.Clear();
		GeneDataManager.instance.Clear();
		LordMasteryUpgradeController.instance.Clear();
		TutorialManager.instance.UITutorialClearInfomation();
		DungeonManager.instance.Clear();
		MailManager.instance.Clear();
		AchievementEventManager.instance.Clear();
		PVPManager.instance.Shutdown();
		ExpeditionManager.instance.expeditionContainer.Clear();
		LimitCountManager.instance.Clear();
		ShopManager.instance.ClearFirstPurchases();
		ShopSuggestionTableManager.instance.ShopType = ShopType.None;
		SubScenarioClearManager.instance.Clear();

		if (GameConfig.instance.reservedServerNode != VALRITOServerNode.None)
			GameConfig.instance.SetServerNodeWithReserved();

		InitializeGame();
		foreach (WindowType windowType in Enum.GetValues(typeof(WindowType)))
		{
			if (windowType != WindowType.WidgetGUIPrefabs && GUIManager.instance.IsOpen(windowType))
				GUIManager.instance.CloseWindow(windowType);
		}
		GUIManager.instance.OpenWindow(WindowType.Title);
	}

	public static void QuitApplication()
	{
		isQuitingGame = true;
		Application.Quit();
	}

	/// <summary>
	/// Tells the player that tampering was found; the handler decides what follows (quitting).
	/// </summary>
	public static void ShowHackDetectionMessage(string message, MessageBoxData.DelegateResultHanlder onResult)
	{
		MessageBoxData messageBoxData = new MessageBoxData();
		messageBoxData.messageText = message;
		messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
		messageBoxData.OnResultHandler = onResult;

		MessageBoxManager.instance.RequestOpen(ref messageBoxData);
	}

	#endregion

	#region Game stage

	/// <summary>
	/// Shows the loading screen of the current dungeon (once per stage).
	/// </summary>
	public void LoadingGUI(bool isRestore)
	{
		if (_stageLoadingGUI != null)
			return;

		WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		_stageLoadingGUI = Instantiate(widgetGUIPrefabs.loadingGUI) as LoadingGUI;
		UtilFunc.SetTransform(_stageLoadingGUI.gameObject, GUIManager.instance.uiAnchor.transform, widgetGUIPrefabs.loadingGUI.transform);
		_stageLoadingGUI.PlayLoadingToGoDungeon(DungeonManager.instance.curDungeon.mapPrefeb, isRestore);
	}

	/// <summary>
	/// Enters the current dungeon: the scene becomes the dungeon and the loading screen loads
	/// its stage. A loading screen already shown keeps its own mode; isRestore is used only when
	/// none is open yet.
	/// </summary>
	public void StartGameStage(bool isRestore)
	{
		SetGameSceneType(global::GameSceneType.Dungeon);

		LoadingGUI(isRestore);
		_stageLoadingGUI.BeginLoadGameStage();
		_stageLoadingGUI = null;
	}

	/// <summary>
	/// Resumes the stage kept in the loaded snapshot after the server accepted its dungeon key:
	/// the snapshot's team, lord gauge, dungeon and key (and its PvP or defense state) are put back
	/// and its stage is loaded.
	/// The server's rebirth answer needs no client state: the restored stage keeps its own.
	/// </summary>
	public void RestoreGameStage(bool useReborn)
	{
		GameSnapShotSystem.BasisSnapInfo basis = GameSnapShotSystem.instance.basisSnapInfo;

		AttackTeamManager.instance.playedTeamIndex = basis.attackTeam_selectedTeamIndex;
		LordUserManager.instance.lordData.SetLordGauge(basis.lordData_lordGauge);
		LordUserManager.instance.lordUser.dungeonKey = basis.lordUser_dungeonKey;
		LordUserManager.instance.lordUser.replay = basis.lordUser_replay;
		DungeonManager.instance.SetCurrentDungeon(basis.lordUser_dungeonID);
		if (basis.pvpBasis != null)
			PVPManager.instance.RestoreBasisInfo(basis.pvpBasis);
		if (basis.defenseBasis != null)
			DungeonDefenseManager.instance.RestoreDefenseData(basis.defenseBasis.defenseData);

		StartGameStage(true);
	}

	#endregion
}
