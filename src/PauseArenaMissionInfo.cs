using UnityEngine;
using Telnefen.Plugins.Common;
using Cross;

/// <summary>
/// Pause-screen panel that fills up to five rows with either arena rules, challenge text or
/// mission descriptions, one row per newline-separated line.
/// </summary>
public class PauseArenaMissionInfo : WindowGUI
{
	[SerializeField]
	MissionInfoElementGUI[] uiSubMissionElements = new MissionInfoElementGUI[3];

	/// <summary>
	/// Number of rows Init fills from the text; rows from this index up to 2 are hidden.
	/// </summary>
	int maxCount = 0;		//최대 출력 ( 0 ~ 2 ) > 3개 

	public PauseArenaMissionInfo()
		: base()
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

	/// <summary>
	/// 게임 시작 
	/// </summary>
	public void StartGame()
	{

	}

	/// <summary>
	/// Mission대신 아레나 rule을 출력하는 코드 
	/// </summary>
	public void Init(int count)
	{
		// Counts above 5 leave the rows as they were. The view holds five rows, one for each of the
		// week's five arena rules.
		if (count > 5)
		{
			return;
		}

		maxCount = count;
		string tempDungeonInfo = string.Empty;


		DungeonMissionType missionType = DungeonManager.instance.curDungeonMission;


		// Infinity dungeons are checked before the mission type, so their challenge text wins even
		// for Subjugation missions.
		if (DungeonManager.instance.CurRegion.regionType == (int)RegionType.InfinityDungeon)
		{
			int endturn = DungeonManager.instance.curDungeon.endTurn;
			string mapPefab = DungeonManager.instance.curDungeon.mapPrefeb;
			string missionString = DungeonManager.instance.GetChallengeQuestInfo(mapPefab, missionType, endturn);

			if (string.IsNullOrEmpty(missionString) == true)
			{
				tempDungeonInfo = StringTableManager.GetString(UIText.MainMissionShortDesc);
			}
			else
			{
				tempDungeonInfo = missionString;
			}
		}
		else if (DungeonManager.instance.CurRegion.regionType == (int)RegionType.ArcadeDungeon)
		{
			// Builds one line per arena rule for the current week, so each rule lands in its own
			// row after the split below.
			for (int ii = 0; ii < count; ii++)
			{
				int ruleid = ArenaScheduleManager.instance.GetCurrentRule(ArcadeDungeonManager.instance.CurrentWeek, ii);
				tempDungeonInfo += string.Format("{0}\n", ArenaRuleDataManager.instance.GetRuleString(ruleid));

			}
		}
		else if (missionType == DungeonMissionType.Subjugation)
		{
			MissionData tempmission = MissionDataManager.GetData(DungeonManager.instance.curDungeonId);

			//서브미션이 등록되어 있다		
			if (tempmission != null && Global.IsValidValue(tempmission.submissionNo))
			{

				string missionString = DungeonManager.instance.GetChallengeQuestInfo(DungeonManager.instance.curDungeon.mapPrefeb, missionType, -1);
				if (Global.IsValidValue(missionString))
				{
					if (tempmission != null)
					{
                        tempDungeonInfo = string.Format("{0}\n{1}", string.Format(StringTableManager.GetString(UIText.DungeonInfoScoreAsTurn), tempmission.turnlimit) , missionString);
						// The turn-limit line takes the first row, so one extra row is reserved to
						// keep the last challenge line visible.
						maxCount = count + 1; //메인이 1 서브가 최대 3개 
					}
					else
					{
						tempDungeonInfo = missionString;
					}

				}
			}
			else
			{
				//서브는 없고 1,2,3으로 적혀 있다면 
				if (tempmission != null)
				{

					if (Global.IsValidValue(tempmission.missionDisc1) == true)
					{
						tempDungeonInfo = string.Format("{0}\n", StringTableManager.GetStringAtValue(DataFunc.ConverHexToDec(tempmission.missionDisc1)));
					}

					if (Global.IsValidValue(tempmission.missionDisc2) == true)
					{
						tempDungeonInfo += string.Format("{0}\n", StringTableManager.GetStringAtValue(DataFunc.ConverHexToDec(tempmission.missionDisc2)));
					}

					if (Global.IsValidValue(tempmission.missionDisc3) == true)
					{
						tempDungeonInfo += string.Format("{0}\n", StringTableManager.GetStringAtValue(DataFunc.ConverHexToDec(tempmission.missionDisc3)));
					}
				}
			}
			//default 문구  
			if (string.IsNullOrEmpty(tempDungeonInfo) == true)
			{
				tempDungeonInfo = StringTableManager.GetString(UIText.MainMissionShortDesc);
			}
		}
		else
		{
			string missionString = DungeonManager.instance.GetChallengeQuestInfo(DungeonManager.instance.curDungeon.mapPrefeb, missionType, -1);
			if (string.IsNullOrEmpty(missionString) == true)
			{
				tempDungeonInfo = string.Format("{0}", StringTableManager.GetString(UIText.MainMissionShortDesc));
			}
			else
			{
				tempDungeonInfo = missionString;
			}
		}

		// A trailing newline yields an empty last entry, which the loop below hides rather than
		// showing as a blank row.
		string[] missionlist = tempDungeonInfo.Split('\n');

		for (int ii = 0; ii < maxCount; ii++)
		{
			// Indices past the split result are treated as empty, so a short text hides the
			// remaining rows instead of throwing.
			string disc = missionlist.Length > ii ? missionlist[ii] : string.Empty;
			if (string.IsNullOrEmpty(disc) == true)
			{
				uiSubMissionElements[ii].gameObject.SetActive(false);
				continue;
			}
			uiSubMissionElements[ii].SetSubMissionContent(disc);
			uiSubMissionElements[ii].gameObject.SetActive(true);
		}
		for (int ii = maxCount; ii < 3; ii++)
		{
			uiSubMissionElements[ii].gameObject.SetActive(false);
		}
	}
}
