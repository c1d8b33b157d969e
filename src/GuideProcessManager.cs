/*
 * Plays a guide sequence for the current achievement event reward through a singleton created once
 * at class load. The state is worked out lazily from that reward, and it decides whether a guide
 * is playing. initGuideProcessData gathers the event's guide rows in ascending order and folds
 * them into steps. ContinueGuideProcess walks these steps by index and registers itself as the
 * dialog's end callback, so each finished dialog advances the sequence. Clear resets the state,
 * index and steps so the next call rebuilds everything.
 */
using System.Collections.Generic;

public class GuideProcessManager
{
	private GuideProcessManager() { }
	private static readonly GuideProcessManager _instance = new GuideProcessManager();
	private GuideProcessState _guideProcessState = GuideProcessState.None;
	public GuideProcessState guideProcessState
	{
		get 
		{
			// The result is cached; it is worked out again only after Clear or a setter call
			// returns the state to None. No reward gives NoneTarget, a rewardChoice of -1 gives
			// ChoicePopup, and anything else gives RewardPopup.
			if (_guideProcessState == GuideProcessState.None)
			{
				if (AchievementEventManager.instance.GetCurrentAchievementEventReward() == null)
				{
					_guideProcessState = GuideProcessState.NoneTarget;
				}
				else if (AchievementEventManager.instance.GetCurrentAchievementEventReward().rewardChoice == -1)
				{
					_guideProcessState = GuideProcessState.ChoicePopup;
				}
				else
				{
					_guideProcessState = GuideProcessState.RewardPopup;
				}
			}
			return _guideProcessState;
		}
		set
		{
			_guideProcessState = value;
		}
	}
	public bool isPlayingGuideProcess
	{
		get
		{
			// Reads never return None because the getter resolves it first, so every state except
			// NoneTarget and End counts as playing.
			if (guideProcessState == GuideProcessState.NoneTarget || guideProcessState == GuideProcessState.End)
				return false;
			return true;
		}
	}
	List<GuideProcessData> _guideProcessDatas = null;
	public List<GuideProcessData> guideProcessDatas
	{
		get { return _guideProcessDatas; }
		set { _guideProcessDatas = value; }
	}
	int _currentGuideProcessIndex = -1;
	public int currentGuideProcessIndex
	{
		get { return _currentGuideProcessIndex; }
		set { _currentGuideProcessIndex = value; }
	}
	
	public static GuideProcessManager instance
	{
		get { return _instance; }
	}	

	public void Clear()
	{
		_guideProcessState = GuideProcessState.None;
		_currentGuideProcessIndex = -1;
		_guideProcessDatas = null;
	}

	public void initGuideProcessData()
	{
		AchievementEventReward currentReward = AchievementEventManager.instance.GetCurrentAchievementEventReward();
		if (currentReward == null) return;

		List<AchievEventGuide> achievEventGuides = new List<AchievEventGuide>();
		foreach (var achievEventGuide in AchievEventGuideManager.instance.data)
		{
			if (achievEventGuide.eventId == currentReward.eventId)
			{
				achievEventGuides.Add(achievEventGuide);
			}
		}
		// Sorts by ascending order value; List.Sort is not stable, so rows with equal order may
		// come out in any order.
		achievEventGuides.Sort((AchievEventGuide e1, AchievEventGuide e2) =>
			{
				if (e1.order > e2.order) return 1;
				else if (e1.order < e2.order) return -1;
				else return 0;
			});
		if (guideProcessDatas == null)
		{
			guideProcessDatas = new List<GuideProcessData>();
		}
		else if (guideProcessDatas.Count > 0) //한번 실행했다면 같은 scenario를 다시 실행할 이유는 없으므로
		{
			guideProcessDatas.Clear();
		}

		foreach (var achievEventGuide in achievEventGuides)
		{
			var lastData = guideProcessDatas.Count == 0 ? null : guideProcessDatas[guideProcessDatas.Count-1];
			// A row with a valid stringId is a Strings step whatever its guideNum is; otherwise
			// guideNum is cast to the type.
			GuideProcessType guideProcessType = Global.IsValidValue(achievEventGuide.stringId) ? GuideProcessType.Strings : (GuideProcessType)achievEventGuide.guideNum;
			// A new step starts only when the type changes: rows typed Strings, Strings,
			// MissionPopup, Strings give three steps, and the first holds two lines.
			if (lastData == null || lastData.type != guideProcessType)
			{
				lastData = new GuideProcessData();
				lastData.type = guideProcessType;
				guideProcessDatas.Add(lastData);
			}
			if (guideProcessType == GuideProcessType.Strings)
			{
				if (lastData.stringValues == null)
				{
					lastData.stringValues = new List<string>();
				}
				// The hex stringId is converted to an integer before lookup and formatting.
				lastData.stringValues.Add(GetStringDataWithFormat(DataFunc.ConverHexToDec(achievEventGuide.stringId)));
			}
		}
		if (Global.IsValidValue(currentReward.rewardId))
		{
			// The reward ID is converted back to hex for the request.
			NetworkManager.instance.SendAttendanceMissionSetChoice(currentReward.eventId, DataFunc.ConvertDecToHex(currentReward.rewardId));
		}
	}

	private string GetStringDataWithFormat(int stringId)
	{
		string data = string.Empty;
		switch (stringId)
		{
		case 0x100001:
			// This string ID is formatted with the nickname and the whole days since the last play
			// time.
			data = string.Format(StringTableManager.GetStringAtValue(stringId), LordUserManager.instance.lordUser.nickName, 
			                     (UtilFunc.GetCurrentTimeAsUniversalTimeFromGamsStart() - LordUserManager.instance.lordUser.lastPlayTime).Days);
			break;
		default:
			data = StringTableManager.GetStringAtValue(stringId);
			break;
		}
		return data;
	}

	public void ContinueGuideProcess()
	{
		if (guideProcessDatas == null)
		{
			// Builds the steps on the first call; if no current reward exists the list stays null
			// and nothing happens.
			initGuideProcessData();
			if (guideProcessDatas == null) return;
			currentGuideProcessIndex = 0;
		}

		if (currentGuideProcessIndex >= guideProcessDatas.Count)
		{
			// Running past the last step sets End, which makes isPlayingGuideProcess false.
			guideProcessState = GuideProcessState.End;
			return;
		}

		switch (guideProcessDatas[currentGuideProcessIndex].type)
		{
		case GuideProcessType.Strings:
			AchieveEventSchedule scheduleData = AchieveEventScheduleManager.GetDataWithValue(0, AchievementEventManager.instance.GetCurrentAchievementEventReward().eventId);
			// A missing schedule returns without advancing the index, so the same step is retried
			// on the next call.
			if (scheduleData == null) return;
			NPCDialogGUI dialogGUI = GUIManager.instance.OpenAndReturnWindow(WindowType.NPCDialogGUI) as NPCDialogGUI;
			if (dialogGUI != null)
			{
				dialogGUI.SetScript(guideProcessDatas[currentGuideProcessIndex].stringValues);
				dialogGUI.SetNPCIllust(scheduleData.npcIllust);
				dialogGUI.SetNPCName(StringTableManager.GetStringAtValue(scheduleData.npcName));
				// The index advances before the dialog ends, so this callback handles the
				// following step when the script finishes.
				dialogGUI.OnScriptOver += ContinueGuideProcess;
			}
			currentGuideProcessIndex++;
			break;
		case GuideProcessType.MissionPopup:
			// Popup steps do not advance the index, so the sequence does not move past them within
			// this method.
			NetworkManager.instance.SendGetAttendanceMissionList();
			GUIManager.instance.CloseWindow(WindowType.NPCDialogGUI);
			GUIManager.instance.CloseWindow(WindowType.MainLobby);
			GUIManager.instance.OpenWindow(WindowType.AttendanceMissionPopupGUI);
			break;
		case GuideProcessType.HeroSelectPopup:
			GUIManager.instance.CloseWindow(WindowType.NPCDialogGUI);
			GUIManager.instance.CloseWindow(WindowType.MainLobby);
			GUIManager.instance.OpenWindow(WindowType.HeroSelectPopupGUI);
			break;
		default:
			break;
		}
	}
}
