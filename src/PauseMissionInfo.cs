using UnityEngine;
using System.Text;

/// <summary>
/// 던전 설명 페이지 GUI
/// 
/// </summary>
public class PauseMissionInfo : WindowGUI
{
	[SerializeField]
	private UILabel uiDungeonName;

	private int maxCount;

	[SerializeField]
	private MissionInfoElementGUI[] uiSubMissionElements = new MissionInfoElementGUI[3];

	public PauseMissionInfo() : base()
	{
	}

	protected override void Awake()
	{
		base.Awake();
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
		base.OnDestroy();
	}

	public override bool OpenWindow()
	{
		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		return base.CloseWindow();
	}

	public void StartGame()
	{
		this.uiDungeonName.text = GameRule.instance.GetDungeonName(DungeonManager.instance.curDungeon, DungeonManager.instance.CurRegion);
	}

	/// <summary>
	/// Fills up to three sub-mission rows from one newline-separated string. A count above 3 is
	/// ignored because only three row elements exist. maxCount decides how many rows are filled;
	/// the rest are hidden.
	/// </summary>
	public void Init(int count)
	{
		if (count > 3)
		{
			return;
		}
		this.maxCount = count;
		string empty = string.Empty;
		DungeonMissionType dungeonMissionType = DungeonManager.instance.curDungeonMission;
		// Infinity dungeons build challenge text from the map prefab, mission type and end turn.
		// They fall back to the short main-mission text when that is empty.
		if (DungeonManager.instance.CurRegion.regionType == (int)RegionType.InfinityDungeon)
		{
			int endTurn = DungeonManager.instance.curDungeon.endTurn;
			string mapPrefeb = DungeonManager.instance.curDungeon.mapPrefeb;
			string challengeQuestInfo = DungeonManager.instance.GetChallengeQuestInfo(mapPrefeb, dungeonMissionType, endTurn);
			if (!string.IsNullOrEmpty(challengeQuestInfo))
			{
				empty = challengeQuestInfo;
			}
			else
			{
				empty = StringTableManager.GetString(UIText.MainMissionShortDesc);
			}
		}
		else if (DungeonManager.instance.CurRegion.regionType == (int)RegionType.ArcadeDungeon)
		{
			// Arcade dungeons list one arena rule per row. Rule slots are read from k + 2, so row 0
			// shows rule slot 2.
			for (int k = 0; k < count; k++)
			{
				int num = ArenaScheduleManager.instance.GetCurrentRule(ArcadeDungeonManager.instance.CurrentWeek, k + 2);
				empty = string.Concat(empty, string.Format("{0}\n", ArenaRuleDataManager.instance.GetRuleString(num)));
			}
		}
		else if (DungeonManager.instance.CurRegion.regionType == (int)RegionType.WorldBossDungeon)
		{
			// World boss and ticket dungeons show only the main description, so a single row is used
			// whatever count was passed.
			empty = DungeonManager.instance.curDungeon.mainDesc;
			this.maxCount = 1;
		}
		else if (DungeonManager.instance.CurRegion.regionType == (int)RegionType.TicketDungeon)
		{
			empty = DungeonManager.instance.curDungeon.mainDesc;
			this.maxCount = 1;
		}
		else if (dungeonMissionType == 0)
		{
			if (DungeonManager.instance.CurRegion.regionType == (int)RegionType.TOGEventDungeon)
			{
				// TOG event dungeons allow one extra row in the challenge branch below.
				count = count + 1;
			}
			MissionData data = MissionDataManager.GetData(DungeonManager.instance.curDungeonId);
			if (data != null && Global.IsValidValue(data.submissionNo))
			{
				// 챌린지 미션
				string challengeQuestInfo1 = DungeonManager.instance.GetChallengeQuestInfo(DungeonManager.instance.curDungeon.mapPrefeb, dungeonMissionType, -1);
				if (Global.IsValidValue(challengeQuestInfo1))
				{
					if (data != null)
					{
						// The turn-limit line comes first, followed by the challenge quest lines,
						// so maxCount is one more than count, capped at the three rows.
						empty = string.Format("{0}\n{1}", string.Format(StringTableManager.GetString(UIText.DungeonInfoScoreAsTurn), data.turnlimit), challengeQuestInfo1);
						this.maxCount = Mathf.Min(count + 1, 3);
					}
					else
					{
						empty = challengeQuestInfo1;
					}
				}
			}
			else if (data != null)
			{
				// 일반 미션
				if (Global.IsValidValue(data.missionDisc1))
				{
					// Each mission description id is stored as hex text and converted to a number
					// before lookup. Every line ends in "\n", so two descriptions give "A\nB\n",
					// which splits into "A", "B" and "", and the third row is hidden as empty.
					empty = string.Format("{0}\n", StringTableManager.GetStringAtValue(DataFunc.ConverHexToDec(data.missionDisc1)));
				}
				if (Global.IsValidValue(data.missionDisc2))
				{
					empty = string.Concat(empty, string.Format("{0}\n", StringTableManager.GetStringAtValue(DataFunc.ConverHexToDec(data.missionDisc2))));
				}
				if (Global.IsValidValue(data.missionDisc3))
				{
					empty = string.Concat(empty, string.Format("{0}\n", StringTableManager.GetStringAtValue(DataFunc.ConverHexToDec(data.missionDisc3))));
				}
			}
			if (string.IsNullOrEmpty(empty))
			{
				empty = StringTableManager.GetString(UIText.MainMissionShortDesc);
			}
		}
		else
		{
			string str = DungeonManager.instance.GetChallengeQuestInfo(DungeonManager.instance.curDungeon.mapPrefeb, dungeonMissionType, -1);
			if (!string.IsNullOrEmpty(str))
			{
				empty = str;
			}
			else
			{
				empty = string.Format("{0}", StringTableManager.GetString(UIText.MainMissionShortDesc));
			}
		}
		// Missing or empty lines hide their row instead of showing a blank one.
		string[] strArrays = empty.Split(new char[] { '\n' });
		for (int i = 0; i < this.maxCount; i++)
		{
			string str1 = strArrays.Length <= i ? string.Empty : strArrays[i];
			if (string.IsNullOrEmpty(str1))
			{
				this.uiSubMissionElements[i].gameObject.SetActive(false);
			}
			else
			{
				this.uiSubMissionElements[i].SetSubMissionContent(str1);
				this.uiSubMissionElements[i].gameObject.SetActive(true);
			}
		}
		// Rows beyond maxCount are hidden, so rows left over from an earlier Init do not remain
		// visible.
		for (int j = this.maxCount; j < 3; j++)
		{
			this.uiSubMissionElements[j].gameObject.SetActive(false);
		}
	}
}
