/*
 * Shows the turn counter and score-grade thresholds on the pause screen, refreshed whenever the
 * window opens because OpenWindow calls UpdateDisplay before the base open. Turn numbers come from
 * GameStage and grade turn limits from ScoreTurnTableManager, keyed by the maximum turn. Grade
 * rows show a turn-limit title, a survival title or a turns-based threshold depending on the
 * stage. An event-region panel is shown only for normal regions.
 */
using UnityEngine;
using System.Text;

/// <summary>
/// 스코어 정보페이지 이벤트
/// 
/// </summary>
public class PauseScoreInfo : WindowGUI
{
	[SerializeField]
	private UILabel uiTurnTitle;

	[SerializeField]
	private UILabel uiTurnCurrent;

	[SerializeField]
	private UILabel uiTurnMax;

	[SerializeField]
	private UISprite[] uiGradeIcons;

	[SerializeField]
	private UILabel[] uiGradeTitles;

	[SerializeField]
	private UILabel uiGradeAlert;

	[SerializeField]
	public EventRegionInfoUI uiEventInfo;

	public PauseScoreInfo() : base()
	{
	}

	protected override void Awake()
	{
		if (this.uiGradeAlert != null)
		{
			this.uiGradeAlert.text = StringTableManager.GetString(UIText.DungeonInfoScoreTip);
		}
	}

	protected override void OnEnable()
	{
	}

	protected override void OnDisable()
	{
	}

	protected override void Start()
	{
	}

	protected override void OnDestroy()
	{
	}

	public override bool OpenWindow()
	{
		this.UpdateDisplay();
		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		return base.CloseWindow();
	}

	public void UpdateDisplay()
	{
		// The byte cast keeps only the low eight bits, so the value used here is 0 to 255.
		int maxTurnNo = (byte)GameStage.instance.maxTurnNo;
		this.uiTurnTitle.text = StringTableManager.GetString(UIText.CommonTurn);
		this.uiTurnMax.text = Mathf.Max(0, maxTurnNo).ToString("D1");
		// 255 is treated as turn 0; the label shows the turn plus one, so 255 and 0 both read 1
		// and turn 4 reads 5.
		byte currentTurnNo = (GameStage.instance.currentTurnNo == 255 ? (byte)0 : GameStage.instance.currentTurnNo);
		this.uiTurnCurrent.text = Mathf.Max(0, currentTurnNo + 1).ToString("D1");
		bool isTurnLimitTitle = false;
		if (GameStage.instance.stageType == GameStageType.InfinityDungeon)
		{
			isTurnLimitTitle = true;
		}
		if (GameRule.IsTogTestRoom(DungeonManager.instance.curDungeon))
		{
			isTurnLimitTitle = true;
		}
		bool isSurviveMission = false;
		if (GameStage.instance.missionMgr.HasSubMissionType(MISSIONTYPE.OFFENSIVE_SURVIVE))
		{
			isSurviveMission = true;
		}
		int[] scoreGrades = ScoreTurnTableManager.instance.GetScoreGrades(maxTurnNo);
		UIText[] survivalTitles = new UIText[] { UIText.SUVIVAL_ALL, UIText.SUVIVAL_1, UIText.SUVIVAL_2 };
		// Row i shows ScoreGradeType i + 1 and threshold scoreGrades[i]. Infinity dungeons and TOG
		// test rooms override every title with the turn-limit text, and survival missions use
		// survival titles for the first three rows only.
		for (int i = 0; i < this.uiGradeIcons.Length; i++)
		{
			this.uiGradeIcons[i].spriteName = SpriteManager.GetScoreGradeSprite((ScoreGradeType)(byte)(i + 1));
			if (isTurnLimitTitle)
			{
				this.uiGradeTitles[i].text = StringTableManager.GetString(UIText.InfinityDungeonScoreTurnLimitTitle);
			}
			else if (!isSurviveMission || i >= survivalTitles.Length)
			{
				this.uiGradeTitles[i].text = string.Format(StringTableManager.GetString(UIText.DungeonInfoScoreAsTurn), scoreGrades[i]);
			}
			else
			{
				this.uiGradeTitles[i].text = StringTableManager.GetString(survivalTitles[i]);
			}
		}
		// The score tip is hidden whenever turn-limit titles are shown and visible otherwise.
		if (this.uiGradeAlert != null && isTurnLimitTitle)
		{
			this.uiGradeAlert.gameObject.SetActive(false);
		}
		else if (this.uiGradeAlert != null)
		{
			this.uiGradeAlert.gameObject.SetActive(true);
		}
		if (this.uiEventInfo != null)
		{
			if (DungeonManager.instance != null)
			{
				int regionId = DungeonManager.instance.curRegionId;
				RegionData data = RegionDataManager.GetData(regionId);
				// Event info is shown only for normal regions. A missing region or any other type
				// hides it.
				if (data == null || data.regionType != (int)RegionType.Normal)
				{
					this.uiEventInfo.gameObject.SetActive(false);
				}
				else
				{
					this.uiEventInfo.SetEventRegion(regionId);
				}
			}
			else
			{
				this.uiEventInfo.gameObject.SetActive(false);
			}
		}
	}
}
