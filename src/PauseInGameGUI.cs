/*
 * Pause window for a running stage. In the dungeon scene, opening it hides the main game GUI,
 * registers OnClosePressed as the input controller's popup action and stops the time scale;
 * closing it undoes each of these steps. StartGame chooses the visible tab row from the stage type
 * and the dungeon's mission type, then opens a default tab: the mission row has three tabs and the
 * other row has two. Every tab handler sets the on/off states of its row, closes all sub-panels
 * through AllCloseMenu, then opens exactly one panel. Quit shows a confirmation whose text depends
 * on the stage, and the stage exits only on OK.
 */
using UnityEngine;
using Telnefen.Plugins.Common;
using Cross;

public class PauseInGameGUI : WindowGUI
{
    #region Member Variable

    /// <summary>
    /// Indexed by the handlers as 0 mission, 1 strategy, 2 option, so the array needs at least
    /// three elements.
    /// </summary>
    [SerializeField]
    SpriteOnOff[] uiTabButtonInMission;

    /// <summary>
    /// Index 0 is the mission or arena-rule tab and index 1 is the option tab; Awake and the
    /// handlers need at least two elements.
    /// </summary>
    [SerializeField]
    SpriteOnOff[] uiTabButtonInOther;

	[SerializeField]
	UIButton uiGameQuitButton;

	[SerializeField]
	UIButton uiCloseButton;

	[SerializeField]
	PauseMissionInfo uiMissionInfo;

	[SerializeField]
	PauseMapInfo uiMapInfo;

	[SerializeField]
	PauseInOption uiGraphcis;

	[SerializeField]
	UILabel uiTitle;

    /// <summary>
    /// Set in StartGame from the current dungeon id; None keeps the mission tab row hidden even for
    /// the listed stage types.
    /// </summary>
    DungeonMissionType missionType = DungeonMissionType.None;



    /// <summary>
    /// The strategy panel is a plain GameObject toggled with SetActive, not a window, so
    /// AllCloseMenu hides it directly.
    /// </summary>
    [SerializeField]
    GameObject uiTaticsParentGo;

    [SerializeField]
    UILabel uiPriorityLabel;

    [SerializeField]
    UILabel uiTileStrategyLabel;

    [SerializeField]
    UILabel uiDirectionLabe;

    [SerializeField]
    UILabel uiCoopLabel;

    /// <summary>
    /// Shown in place of uiMissionInfo whenever the stage type is ArcadeDungeon.
    /// </summary>
    [SerializeField]
    PauseArenaMissionInfo uiArenaInfo;


    #endregion

    #region Member Method


    public PauseInGameGUI()
      : base()
    {

    }


    /// <summary>
    /// Reads DungeonManager.instance.CurRegion, so the region must already be set when this window
    /// awakes. The click handlers added here are removed one for one in OnDestroy, and both option
    /// tabs share OnSettingButtonPressed.
    /// </summary>
    protected override void Awake()
    {
        uiTabButtonInMission[0].SetLabel(StringTableManager.GetString(UIText.CommonMission));
        uiTabButtonInMission[1].SetLabel(StringTableManager.GetString(UIText.SettingStrategy));
        uiTabButtonInMission[2].SetLabel(StringTableManager.GetString(UIText.OptionTitle));

        // Arcade dungeons show arena rules in the first "other" tab; every other region labels it
        // as the mission tab.
        if (DungeonManager.instance.CurRegion.regionType == (int)RegionType.ArcadeDungeon)
        {
            uiTabButtonInOther[0].SetLabel(StringTableManager.GetString(UIText.ArenaRuleInfoTitle));
        }
        else
        {
            uiTabButtonInOther[0].SetLabel(StringTableManager.GetString(UIText.CommonMission));
        }

        uiTabButtonInOther[1].SetLabel(StringTableManager.GetString(UIText.OptionTitle));

		uiGameQuitButton.titleText = StringTableManager.GetString(UIText.GameQuit);
        uiCloseButton.titleText = StringTableManager.GetString(UIText.CommonContinue);

        uiTitle.text = StringTableManager.GetString(UIText.CommonPhase);

        //mission button
        UIEventListener.Get(uiTabButtonInMission[0].gameObject).onClick += OnMissionButtonPressed;

        //strategy button
        UIEventListener.Get(uiTabButtonInMission[1].gameObject).onClick += OnStrategyButtonPressed;

        //option button
        UIEventListener.Get(uiTabButtonInMission[2].gameObject).onClick += OnSettingButtonPressed;
		
        //map info button
        UIEventListener.Get(uiTabButtonInOther[0].gameObject).onClick += OnMapInfoButtonPressed;

        //option button
        UIEventListener.Get(uiTabButtonInOther[1].gameObject).onClick += OnSettingButtonPressed;

        UIEventListener.Get(uiGameQuitButton.gameObject).onClick += OnGameQuitButtonPressed;

        UIEventListener.Get(uiCloseButton.gameObject).onClick += OnClosePressed;
    }

    protected override void OnEnable()
    {

    }

    protected override void OnDisable()
    {

    }

    /// <summary>
    /// Each tactics label is optional and is skipped when unassigned; its tip string may hold
    /// '@'-separated parts that GetUILabelText turns into lines.
    /// </summary>
    protected override void Start()
    {
        if (uiPriorityLabel != null)
        {
            uiPriorityLabel.text = GetUILabelText(StringTableManager.GetString(TipMessage.StrategyType));
        }
        if (uiTileStrategyLabel != null)
        {
            uiTileStrategyLabel.text = GetUILabelText(StringTableManager.GetString(TipMessage.StrategyTile));
        }
        if (uiDirectionLabe != null)
        {
            uiDirectionLabe.text = GetUILabelText(StringTableManager.GetString(TipMessage.StrategyDirection));
        }

        if (uiCoopLabel != null)
        {
            uiCoopLabel.text = GetUILabelText(StringTableManager.GetString(TipMessage.StrategyCoop));
        }
    }

    /// <summary>
    /// Each unsubscription is guarded by a null check on its button, mirroring the subscriptions in
    /// Awake.
    /// </summary>
    protected override void OnDestroy()
    {
        if (uiTabButtonInMission[0] != null)
        {
            UIEventListener.Get(uiTabButtonInMission[0].gameObject).onClick -= OnMissionButtonPressed;
        }

        if (uiTabButtonInMission[1] != null)
        {
            UIEventListener.Get(uiTabButtonInMission[1].gameObject).onClick -= OnStrategyButtonPressed;
        }

        if (uiTabButtonInMission[2] != null)
        {
            UIEventListener.Get(uiTabButtonInMission[2].gameObject).onClick -= OnSettingButtonPressed;
        }

        if (uiTabButtonInOther[0] != null)
        {
            UIEventListener.Get(uiTabButtonInOther[0].gameObject).onClick -= OnMapInfoButtonPressed;
        }

        if (uiTabButtonInOther[1] != null)
        {
            UIEventListener.Get(uiTabButtonInOther[1].gameObject).onClick -= OnSettingButtonPressed;
        }

        if (uiGameQuitButton != null)
        {
            UIEventListener.Get(uiGameQuitButton.gameObject).onClick -= OnGameQuitButtonPressed;
        }

        if (uiCloseButton != null)
        {
            UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnClosePressed;
        }
    }

    /// <summary>
    /// The popup handling applies only in the dungeon scene. isShowPopup is set before the game GUI
    /// is closed, and OnClosePressed is pushed as the popup action so CloseWindow can remove it by
    /// the same delegate.
    /// </summary>
    public override bool OpenWindow()
    {
		if(GameApp.instance.gameSceneType == GameSceneType.Dungeon)
		{
			if(GameStage.instance.missionMgr != null)
			{
				GameStage.instance.missionMgr.OnVerifySubjectMission();
			}

			// 팝업으로 설정.
			GameGUI gameGui = GUIManager.instance.uiGameGUI;
			gameGui.isShowPopup = true;
			gameGui.CloseWindow();

			// init popup.
			InputController.instance.PushPopup(OnClosePressed, false);

			// Stop battle playback.
			GameConfig.instance.StopTimeScale();
		}

        return base.OpenWindow();
    }


    /// <summary>
    /// Mirrors OpenWindow in reverse: the game GUI reopens with isShowPopup cleared, and the pushed
    /// OnClosePressed action is removed.
    /// </summary>
    public override bool CloseWindow()
    {
		if(GameApp.instance.gameSceneType == GameSceneType.Dungeon)
		{
			// Restore battle playback.
			GameConfig.instance.RestoreTimeScale();

			// 팝업 취소.
			GameGUI gameGui = GUIManager.instance.uiGameGUI;
			gameGui.isShowPopup = false;
			gameGui.OpenWindow();
			
			// remove popup.
			InputController.instance.RemoveAtPopupAction(OnClosePressed);
			
			// Restore battle playback.	(확실하게 때어 준다.)
			GameConfig.instance.RestoreTimeScale();
		}

        return base.CloseWindow();
    }

    /// <summary>
    /// 게임 시작 
    /// </summary>
	public void StartGame()
    {

        // The mission type is derived from the dungeon id, not from
        // DungeonManager.curDungeonMission.
        int mapid = DungeonManager.instance.curDungeon.dgId;

        missionType = GameRule.GetDungeonMissionType(mapid);


		// Listed stage types with a non-None mission show the mission row, open the mission tab
		// and return early, which skips the stage-type branches below.
		if( GameStage.instance != null)
		{
			if( GameStage.instance.stageType == GameStageType.GeneralDungeon
				|| GameStage.instance.stageType == GameStageType.EliteDungeon
				|| GameStage.instance.stageType == GameStageType.EventDungeon
                || GameStage.instance.stageType == GameStageType.MultiPlayGuildDungeon
                || GameStage.instance.stageType == GameStageType.ChallengeDungeon
				|| GameStage.instance.stageType == GameStageType.TowerOfGodEventDungeon
                || GameStage.instance.stageType == GameStageType.DefenseNormal)
			{
				//각 던전에서 미션이 있다.
				if(missionType != DungeonMissionType.None)
				{
                    for (int i = 0; i < uiTabButtonInMission.Length; i++)
                    {
                        uiTabButtonInMission[i].gameObject.SetActive(true);
                    }

                    for (int i = 0; i < uiTabButtonInOther.Length; i++)
                    {
                        uiTabButtonInOther[i].gameObject.SetActive(false);
                    }

                    uiMissionInfo.StartGame();
                    OnMissionButtonPressed(null);
                    return;
				}
			}
		}

        // Arcade stages use the other row; OnMapInfoButtonPressed then opens the arena panel
        // instead of the mission panel.
        if (GameStage.instance.stageType == GameStageType.ArcadeDungeon)
		{
            for (int i = 0; i < uiTabButtonInMission.Length; i++)
            {
                uiTabButtonInMission[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < uiTabButtonInOther.Length; i++)
            {
                uiTabButtonInOther[i].gameObject.SetActive(true);
            }

            uiArenaInfo.StartGame();
            OnMapInfoButtonPressed(null);
		}
        else if (GameStage.instance.stageType == GameStageType.TicketDungeon)
        {
            // Ticket dungeons show the mission row but open the mission panel through
            // OnMapInfoButtonPressed, whose non-arcade branch opens uiMissionInfo.
            for (int i = 0; i < uiTabButtonInMission.Length; i++)
            {
                uiTabButtonInMission[i].gameObject.SetActive(true);
            }

            for (int i = 0; i < uiTabButtonInOther.Length; i++)
            {
                uiTabButtonInOther[i].gameObject.SetActive(false);
            }

            uiMissionInfo.StartGame();
            OnMapInfoButtonPressed(null);
        }
		else
		{
            // Reached by every remaining stage type, including the listed types whose mission type
            // is None.
            for (int i = 0; i < uiTabButtonInMission.Length; i++)
            {
                uiTabButtonInMission[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < uiTabButtonInOther.Length; i++)
            {
                uiTabButtonInOther[i].gameObject.SetActive(true);
            }

			uiMissionInfo.StartGame();
			OnMapInfoButtonPressed(null);
		}
    }

    /// <summary>
    /// mission info 등 모든 창을 다 중지 시킴
    /// </summary>
    void AllCloseMenu()
    {
        // Closes all five panels so that the panel opened next by a handler is the only one
        // visible.
        uiTaticsParentGo.SetActive(false);
        uiMissionInfo.CloseWindow();
        uiMapInfo.CloseWindow();		
		uiGraphcis.CloseWindow();
        uiArenaInfo.CloseWindow();
    }



	/// <summary>
	/// The GameMission value is cast to a row count. The arena panel is filled only for arcade
	/// stages, and its Init ignores counts above 5.
	/// </summary>
	public void InitMission(GameMission count)
	{
        uiMissionInfo.Init((int)count);

		if (GameStage.instance.stageType == GameStageType.ArcadeDungeon)
		{
            uiArenaInfo.Init((int)count);
		}
	}

	/// <summary>
	/// when button pressed
	/// </summary>
	/// <param name="go"></param>
    void OnMissionButtonPressed(GameObject go)
    {
        // StartGame passes null, so opening a tab from code plays no touch sound.
        if (go != null)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        }

        // Only the mission row's states change here; the other row keeps its states.
        for (int ii = 0; ii < uiTabButtonInMission.Length; ii++)
        {
            if (ii == 0)
            {
                uiTabButtonInMission[ii].state = ButtonState.On;
            }
            else
            {
                uiTabButtonInMission[ii].state = ButtonState.Off;
            }
        }
        AllCloseMenu();
		
		if (GameStage.instance.stageType == GameStageType.ArcadeDungeon)
		{
            uiArenaInfo.OpenWindow();
		}
		else
		{
        	uiMissionInfo.OpenWindow();
		}
    }

    /// <summary>
    /// when button pressed
    /// </summary>
    /// <param name="go"></param>
    void OnSettingButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // One loop updates both rows, with the other row guarded by its length. With three mission
        // tabs and two other tabs, mission index 2 and other index 1 end up On and the rest Off.
        for (int ii = 0; ii < uiTabButtonInMission.Length; ii++)
        {
            if (ii == 2)
            {
                uiTabButtonInMission[ii].state = ButtonState.On;
            }
            else
            {
                uiTabButtonInMission[ii].state = ButtonState.Off;
            }
            if (ii < uiTabButtonInOther.Length)
            {
                if (ii == 1)
                {
                    uiTabButtonInOther[ii].state = ButtonState.On;
                }
                else
                {
                    uiTabButtonInOther[ii].state = ButtonState.Off;
                }
            }
        }
        AllCloseMenu();
		uiGraphcis.OpenWindow();
    }

    void OnStrategyButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        for (int ii = 0; ii < uiTabButtonInMission.Length; ii++)
        {
            if (ii == 1)
            {
                uiTabButtonInMission[ii].state = ButtonState.On;
            }
            else
            {
                uiTabButtonInMission[ii].state = ButtonState.Off;
            }
        }
        AllCloseMenu();
        
        // Shown only after AllCloseMenu has hidden it along with the other panels.
        uiTaticsParentGo.SetActive(true);
    }

    /// <summary>
    /// when button pressed
    /// </summary>
    /// <param name="go"></param>
    void OnMapInfoButtonPressed(GameObject go)
    {
        if (go != null)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        }
        // Only the other row's states change; mission-row states stay as they were.
        for (int ii = 0; ii < uiTabButtonInOther.Length; ii++)
        {
            if (ii == 0)
            {
                uiTabButtonInOther[ii].state = ButtonState.On;
            }
            else
            {
                uiTabButtonInOther[ii].state = ButtonState.Off;
            }
        }
        AllCloseMenu();
		if (GameStage.instance.stageType == GameStageType.ArcadeDungeon)
		{
            uiArenaInfo.OpenWindow();
		}
		else
		{
        	uiMissionInfo.OpenWindow();
		}
	}
	
	void OnGameQuitButtonPressed(GameObject go)
	{
			
		MessageBoxData msgBoxData = new MessageBoxData();

        GameStageType eStageType = GameStage.instance.stageType;


        string msgBoxText = string.Empty;

        // GiveUp is the default text. PVP and arcade share one confirmation, and the practice
        // modes of guild raid and world boss share GuildRaidPracticeGiveUp.
        msgBoxText = StringTableManager.GetString(MessageBoxType.GiveUp);

        if (eStageType == GameStageType.PVP)
        {
            msgBoxText = StringTableManager.GetString(MessageBoxType.PVPConfirmGiveUP);
        }
        else if (eStageType == GameStageType.ArcadeDungeon)
        {
            msgBoxText = StringTableManager.GetString(MessageBoxType.PVPConfirmGiveUP);
        }
        else if (eStageType == GameStageType.DimensionBreak)
        {
            msgBoxText = StringTableManager.GetString(MessageBoxType.DimensionConfirmGiveUp);
        }
        else if (eStageType == GameStageType.GuildRaidDungeon)
        {
            if (GuildRaidManager.instance.isPracticeMode)
            {
                msgBoxText = StringTableManager.GetString(MessageBoxType.GuildRaidPracticeGiveUp);
            }
            else
            {
                msgBoxText = StringTableManager.GetString(MessageBoxType.GuildRaidGiveUp);
            }
        }
        else if (eStageType == GameStageType.Defense)
        {
            msgBoxText = StringTableManager.GetString(MessageBoxType.DefenseQuitMessage);
        }
        else if (eStageType == GameStageType.WorldBoss)
        {
            if (WorldBossRaidManager.instance.isPracticeMode)
            {
                msgBoxText = StringTableManager.GetString(MessageBoxType.GuildRaidPracticeGiveUp);
            }
            else
            {
                msgBoxText = StringTableManager.GetString(MessageBoxType.WorldBossGiveUp);
            }
        }
        else
        {
            msgBoxText = StringTableManager.GetString(MessageBoxType.GiveUp);
        }

        msgBoxData.messageText = msgBoxText;
        msgBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
        msgBoxData.OKButtonText = StringTableManager.GetString(UIText.OK);
        // The result handler is attached before RequestOpen so the answer reaches
        // OnCloseMessageBox.
        msgBoxData.OnResultHandler += OnCloseMessageBox;
        MessageBoxManager.instance.RequestOpen(ref msgBoxData);
		
		// The game GUI is closed as soon as the box is requested, whatever the answer turns out to
		// be.
		GUIManager.instance.CloseWindow(WindowType.GameGUI);

	}
	
	/// <summary>
	/// Only OK leads to OnGameQuit; any other result leaves the pause window as it is.
	/// </summary>
	void OnCloseMessageBox(MessageBoxResult result)
	{
		// 메세지의 결과가 확인 버튼인 경우.
		if (result.resultType == MessageBoxResultType.OK)
		{
			OnGameQuit();
		}	
	}
	
	
	
	void OnGameQuit()
	{
		// CloseWindow runs first so its time-scale restore and popup removal happen before the
		// stage exits. The time scale is then forced to 1 and the game GUI, which CloseWindow
		// reopened, is closed again.
		CloseWindow();
		GameConfig.instance.timeScale = 1.0f;
		GameStage.instance.MenuExit();
		GUIManager.instance.CloseWindow(WindowType.GameGUI);
	}



 	/// <summary>
 	/// Used both as the close button's click handler and as the popup action pushed in OpenWindow.
 	/// After closing, the stored graphics quality option is applied to the stage when one exists.
 	/// </summary>
 	void OnClosePressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		
		CloseWindow();

        if(GameStage.instance != null)
        {
            GameStage.instance.ChangeAsGraphicsOption(GameConfig.instance.optionGraphicQuality);
        }
	}
	
	/// <summary>
	/// Splitting on '@' always yields at least one part, so a string without '@' (or an empty one)
	/// is returned unchanged.
	/// </summary>
	string GetUILabelText(string data)
	{
		string[]	str;
		str		 = data.Split('@');
				
		if(str.Length > 0 && str.Length <= 1)
		{
			return str[0];
		}
		
		string retrunValue = string.Empty;
		
		// With two or more parts, each part, including the last, is followed by a newline: "A@B"
		// becomes "A\nB\n".
		for(int ii=0;ii<str.Length;ii++)
		{
			retrunValue += str[ii] + "\n";
			
			if(ii == str.Length -1)
			{
				break;
			}
		}
		
		return retrunValue;
	}
    #endregion

}
