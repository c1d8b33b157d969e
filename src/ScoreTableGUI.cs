/*
 * Drives the in-dungeon score panel. A TweenCount animates the score upward as
 * ScoreTableType.Score events arrive from EventGenerator, and each finished count calls UpdateRank
 * to cache the new total from ScoreManager. Holding the detail button sets isClicking, and Update
 * opens or closes the chosen score popup to match on every frame. StartGame must run before play:
 * it picks the popup, decides whether the button is shown and hooks UpdateRank to the counter.
 */
using UnityEngine;

public class ScoreTableGUI : ScoreGUI
{
#pragma warning disable 649
	[SerializeField] private TweenCount uiTakingScore;
	[SerializeField] private UILabel uiScoreTableTitle;
	[SerializeField] private GameObject uiDetailButton;
	[SerializeField] private PauseScoreInfo uiScoreInfo;
	[SerializeField] private PauseScoreInfo uiScoreInfoInfinity;

	[SerializeField] private GameObject[] uiAnchorObjects;
#pragma warning restore 649
	
	/// <summary>
	/// Last total seen by UpdateRank. It starts at 0, so a first total of 0 counts as unchanged.
	/// </summary>
	private int oldTotalScore;
	private int getRewardCount = 0;

	/// <summary>
	/// True only while the detail button is held down; CloseTurnInfo also clears it.
	/// </summary>
	private bool isClicking = false;

	/// <summary>
	/// The popup chosen in StartGame. It stays null until then, or if the chosen serialized field
	/// is unassigned, and in that case Update leaves the popup logic alone.
	/// </summary>
	private PauseScoreInfo currentScoreInfo;

	//====================================================================================
	#region MonoBehaviour
	protected override void Awake()
	{
		UIEventListener.Get(uiDetailButton.gameObject).onPress += OnDetailButtonPressed;
		EventGenerator.instance.OnUpdateScoreTable += OnUpdateScoreTable;
	}

	protected override void OnEnable()
	{
		// Coarse visibility on enable; StartGame later refines it by stage type, mission type and
		// region.
		if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
		{
			uiDetailButton.gameObject.SetActive(false);
		}
		else
		{
			uiDetailButton.gameObject.SetActive(true);
		}
	}

	protected override void OnDisable()
	{
		// Closes the popup so it does not stay open while the panel is hidden and Update no longer
		// runs.
		if (currentScoreInfo != null && currentScoreInfo.isOpened)
		{
			currentScoreInfo.CloseWindow();
		}
	}

	protected override void Start()
	{
		uiScoreTableTitle.text = StringTableManager.GetString(UIText.ScoreTableTitle);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		uiTakingScore.OnCompleteEvent -= UpdateRank;
		if (uiDetailButton.gameObject != null)
		{
			UIEventListener.Get(uiDetailButton.gameObject).onPress -= OnDetailButtonPressed;
		}
		
		// Skipped when no EventGenerator instance exists at teardown.
		if(EventGenerator.instance != null)
		{
			EventGenerator.instance.OnUpdateScoreTable -= OnUpdateScoreTable;
		}
	}

	protected override void Update()
	{
		if(currentScoreInfo != null)
		{
			// Hold-to-show: polled every frame so the popup follows the button, opening on press
			// and closing on release or after CloseTurnInfo.
			if (isClicking)
			{
				if (!currentScoreInfo.isOpened)
				{
					currentScoreInfo.OpenWindow();
				}
				
			}
			else
			{
				if (currentScoreInfo.isOpened)
				{
					currentScoreInfo.CloseWindow();
				}
			}
		}


		base.Update();
	}
	//------------------------------------------------------------------------------------
	#endregion

	//==================================================================================
	public void StartGame()
	{
		getRewardCount = 0;

		int dungeonId = DungeonManager.instance.curDungeon.dgId;
		DungeonMissionType type = GameRule.GetDungeonMissionType(dungeonId);
		// Relies on enum order. Only stage types from NormalDungeon through GuildRaidDungeon, with
		// a mission type and a region that is not a tutorial, show the detail button. A missing
		// region hides it.
		if (GameStage.instance != null &&
				(GameStage.instance.stageType >= GameStageType.NormalDungeon && GameStage.instance.stageType <= GameStageType.GuildRaidDungeon) &&
				 type != DungeonMissionType.None)
		{
			DungeonData dgData = DungeonDataManager.GetData(dungeonId);
			RegionData __regionData = RegionDataManager.GetData(dgData.regionId);

			if (__regionData != null && __regionData.regionType != (int)RegionType.Tutorial)
			{
				uiDetailButton.gameObject.SetActive(true);
			}
			else
			{
				uiDetailButton.gameObject.SetActive(false);
			}			
		}
		else
		{
			uiDetailButton.gameObject.SetActive(false);
		}

		
		// Both popups are hidden first so the one not chosen never stays visible from an earlier
		// game.
		if (uiScoreInfoInfinity != null)
			uiScoreInfoInfinity.gameObject.SetActive(false);
		
		if (uiScoreInfo != null)
			uiScoreInfo.gameObject.SetActive(false);


		// Infinity dungeons and test rooms use the infinity popup; all others use the normal one.
		if (DungeonManager.instance.CurRegion.regionType == (int)RegionType.InfinityDungeon)
		{
			currentScoreInfo = uiScoreInfoInfinity;
		}
		else if (GameRule.IsTogTestRoom(DungeonManager.instance.curDungeon))
		{
			currentScoreInfo = uiScoreInfoInfinity;
		}
		else
		{
			currentScoreInfo = uiScoreInfo;
		}

		// The chosen popup also starts hidden; it opens only while the button is held.
		if (currentScoreInfo != null)
			currentScoreInfo.gameObject.SetActive(false);

		// Caches the current total before the counter starts raising completion events.
		UpdateRank();
		
		uiTakingScore.OnCompleteEvent += UpdateRank;
	}

	//------------------------------------------------------------------------------------
	public void ChangeUIMode()
	{
		GameRule.ChangeDungeonUIMode(uiAnchorObjects);
	}
	//------------------------------------------------------------------------------------
	public void EndGame()
	{
		uiTakingScore.Init();
	}

	//------------------------------------------------------------------------------------
	public void UpdateRank()
	{
		// Early return when the total is unchanged, e.g. a count finishing at 500 while 500 is
		// already cached.
		if (oldTotalScore == ScoreManager.instance.totalScore)
		{
			return;
		}

		oldTotalScore = ScoreManager.instance.totalScore;
	}

	//------------------------------------------------------------------------------------
	private void OnUpdateScoreTable(ScoreTableType type, int score)
	{
		if (type != ScoreTableType.Score)
			return;

		// Score events that arrive while the panel is inactive are dropped, so the counter never
		// includes them.
		if (gameObject == null || !gameObject.activeSelf)
			return;

		uiTakingScore.AddCount(score);
	}

	//------------------------------------------------------------------------------------
	private void OnDetailButtonPressed(GameObject go, bool pressed)
	{
		isClicking = pressed;
	}
	//------------------------------------------------------------------------------------
	public void CloseTurnInfo()
	{
		isClicking = false;
	}

	public void ChangeTurn()
	{
		if (currentScoreInfo != null && currentScoreInfo.isOpened)
			currentScoreInfo.UpdateDisplay();
	}
}
