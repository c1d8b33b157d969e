using UnityEngine;

/// <summary>
/// Dungeon result window: shows what the result answer gave (the win or loss, gold, lord exp, the
/// first clear's reward). Exit goes back to the dungeon list (the arena, nightmare or world boss lobby for their games), Restart starts the dungeon again,
/// Next dungeon opens the next dungeon's detail and Home the main lobby; the stage is left through
/// the loading screen. These buttons are the tutorial's targets.
/// Grow strong leaves the same way for the grow-strong tips.
/// </summary>
public class DungeonResultGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiExitButton;

	[SerializeField]
	private UIButton uiRestartButton;

	[SerializeField]
	private UIButton uiNextDungeonButton;

	[SerializeField]
	private UIButton uiHomeButton;

	[SerializeField]
	private UIButton uiGrowStrongButton;

	[SerializeField]
	private UILabel uiResultLabel;

	[SerializeField]
	private UILabel uiGoldLabel;

	[SerializeField]
	private UILabel uiLordExpLabel;

	[SerializeField]
	private GameObject uiFirstClearReward;

	[SerializeField]
	private UILabel uiFirstClearGoldLabel;

	[SerializeField]
	private UILabel uiFirstClearCashLabel;

	protected override void Awake()
	{
		UIEventListener.Get(uiExitButton.gameObject).onClick += OnExitButtonPressed;
		UIEventListener.Get(uiRestartButton.gameObject).onClick += OnRestartButtonPressed;
		UIEventListener.Get(uiNextDungeonButton.gameObject).onClick += OnNextDungeonButtonPressed;
		UIEventListener.Get(uiHomeButton.gameObject).onClick += OnHomeButtonPressed;
		UIEventListener.Get(uiGrowStrongButton.gameObject).onClick += OnGrowStrongButtonPressed;
	}

	public override bool OpenWindow()
	{
		DungeonServerReward serverReward = LordUserManager.instance.dungeonServerReward;
		bool isWin = LordUserManager.instance.dungeonClientReward.winner;
		uiResultLabel.text = StringTableManager.GetString(isWin ? UIText.MainMissionWin : UIText.MainMissionLose);
		uiGoldLabel.text = serverReward.GetRewardCount(RewardType.Gold).ToString();
		uiLordExpLabel.text = serverReward.GetRewardCount(RewardType.LordEXP).ToString();

		FirstClearReward firstClear = serverReward.firstClearReward;
		uiFirstClearReward.SetActive(isWin && firstClear.isFirstClear);
		uiFirstClearGoldLabel.text = firstClear.firstRewardGold.ToString();
		uiFirstClearCashLabel.text = firstClear.firstRewardCash.ToString();

		uiNextDungeonButton.gameObject.SetActive(isWin && DungeonDataManager.GetData(DungeonManager.instance.GetNextDungeon()) != null);
		bool opened = base.OpenWindow();
		if (opened)
			RepeatPlayManager.instance.OnShowResult();
		return opened;
	}

	/// <summary>
	/// Leaves the stage through the loading screen, which opens the lobby's window of nextType.
	/// </summary>
	private void GoLobby(DungeonResultNextType nextType)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// A stamina offer the restart made is left with the stage.
		GUIManager.instance.CloseWindow(WindowType.MessageBoxGUIIcon);
		WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		LoadingGUI loadingGUI = Instantiate(widgetGUIPrefabs.loadingGUI) as LoadingGUI;
		UtilFunc.SetTransform(loadingGUI.gameObject, GUIManager.instance.uiAnchor.transform, widgetGUIPrefabs.loadingGUI.transform);
		loadingGUI.PlayLoadingToLobby(nextType);
	}

	/// <summary>
	/// Back to where the mode's game was started: the arena, the nightmare or the world boss lobby, else the dungeon list.
	/// </summary>
	private void OnExitButtonPressed(GameObject go)
	{
		switch (GameStage.instance.stageType)
		{
		case GameStageType.ArcadeDungeon:
			GoLobby(DungeonResultNextType.ToArcademenu);
			break;
		case GameStageType.NightMare:
			GoLobby(DungeonResultNextType.ToNightmareMenu);
			break;
		case GameStageType.WorldBoss:
			GoLobby(DungeonResultNextType.ToWorldBossLobby);
			break;
		default:
			GoLobby(DungeonResultNextType.NormalToDungeonList);
			break;
		}
	}

	private void OnNextDungeonButtonPressed(GameObject go)
	{
		GoLobby(DungeonResultNextType.NormalToDungeonDetailNext);
	}

	private void OnHomeButtonPressed(GameObject go)
	{
		GoLobby(DungeonResultNextType.Home);
	}

	private void OnGrowStrongButtonPressed(GameObject go)
	{
		GoLobby(DungeonResultNextType.GrowStrongWayMenu);
	}

	/// <summary>
	/// Starts the same dungeon again as the detail's Enter does (a mode's dungeon with its mode's start); the
	/// start's answer (the helper pick, then the second start) loads its stage in place of this one.
	/// </summary>
	private void OnRestartButtonPressed(GameObject go)
	{
		DungeonDetailInfoGUI.StartDungeon(DungeonManager.instance.curDungeon);
	}

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.Exit:
				target = uiExitButton;
				break;
			case TutorialUIBtnPhase.ReStart:
				target = uiRestartButton;
				break;
			case TutorialUIBtnPhase.NextDungeon:
				target = uiNextDungeonButton;
				break;
			case TutorialUIBtnPhase.HomeButtonToLobbyInResult:
				target = uiHomeButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
