using System.Collections.Generic;

/// <summary>
/// Holds the player's lobby guide quest: the state of each sub quest as the server keeps it, the
/// sub quest now open (the first in table order not yet rewarded) and the last one finished. It
/// checks the open step's clear condition against what the player does and tells the server when
/// the step is cleared.
/// </summary>
public class GuideQuestManager
{
	/// <summary>A sub quest of the guide with its quest, its table rows and where it stands.</summary>
	public class QuestSub
	{
		public readonly LobbyQuest questTable;
		public readonly LobbyQuestSub questSubTable;
		public readonly GuideQuestClearCondition condition;
		public GuideQuestSubState state;

		public int questSubId { get { return questSubTable.questSubId; } }

		public QuestSub(LobbyQuestSub questSubTable, GuideQuestSubState state)
		{
			this.questSubTable = questSubTable;
			this.questTable = LobbyQuestManager.GetData(questSubTable.questId);
			this.condition = MakeCondition(questSubTable);
			this.state = state;
		}
	}

	private static readonly GuideQuestManager _instance = new GuideQuestManager();
	public static GuideQuestManager instance
	{
		get { return _instance; }
	}

	/// <summary>The server's state of each sub quest it has a record of, by sub quest id.</summary>
	private readonly Dictionary<int, GuideQuestSubState> _subStates = new Dictionary<int, GuideQuestSubState>();

	private QuestSub _currentQuestSub;
	private QuestSub _lastQuestSub;
	private bool _openGuideQuestWindowOnce;

	/// <summary>Whether the lobby opens the quest window by itself when the open step is cleared.</summary>
	public bool ShowClearedQuestAutomatically = true;

	private GuideQuestManager()
	{
	}

	/// <summary>The open sub quest; null once every step of the guide is rewarded.</summary>
	public QuestSub CurrentQuestSub { get { return _currentQuestSub; } }

	/// <summary>The sub quest rewarded last; the lobby shows it when the guide is done.</summary>
	public QuestSub LastQuestSub { get { return _lastQuestSub; } }

	/// <summary>Whether the guide's info window was shown once this session.</summary>
	public bool OpenGuideQuestWindowOnce { get { return _openGuideQuestWindowOnce; } }

	public void SetOpenGuideQuestWindowOnce(bool open)
	{
		_openGuideQuestWindowOnce = open;
	}

	/// <summary>Takes the server's list of the player's sub quest records (at login).</summary>
	public void SetQuestList(List<LobbyQuestInfo> questList)
	{
		_subStates.Clear();
		if (questList != null)
		{
			foreach (LobbyQuestInfo info in questList)
			{
				_subStates[info.quest_code_sub] = (GuideQuestSubState)info.quest_state;
			}
		}
		UpdateCurrentQuest();
	}

	/// <summary>The server took a sub quest's new state; a rewarded step opens the next one.</summary>
	public void SetQuestState(int questCode, int questSubId, short questState)
	{
		_subStates[questSubId] = (GuideQuestSubState)questState;
		UpdateCurrentQuest();
	}

	/// <summary>
	/// Opens this sub quest (in progress) and counts every step before it in the table as rewarded.
	/// </summary>
	public void SetCurrentQuest(int questCode, int questSubId)
	{
		if (LobbyQuestSubManager.instance == null)
		{
			return;
		}
		foreach (LobbyQuestSub sub in LobbyQuestSubManager.instance.data)
		{
			if (sub.questSubId == questSubId)
			{
				break;
			}
			_subStates[sub.questSubId] = GuideQuestSubState.REWARD_COMPLETE;
		}
		_subStates[questSubId] = GuideQuestSubState.PROGRESS;
		UpdateCurrentQuest();
	}

	/// <summary>
	/// The open step is the first sub quest in table order that is not rewarded; the last one
	/// rewarded before it is kept for the finished guide.
	/// </summary>
	private void UpdateCurrentQuest()
	{
		_currentQuestSub = null;
		_lastQuestSub = null;
		if (LobbyQuestSubManager.instance == null)
		{
			return;
		}
		LobbyQuestSub lastRewarded = null;
		foreach (LobbyQuestSub sub in LobbyQuestSubManager.instance.data)
		{
			GuideQuestSubState state = GetState(sub.questSubId);
			if (state != GuideQuestSubState.REWARD_COMPLETE)
			{
				_currentQuestSub = new QuestSub(sub, state);
				break;
			}
			lastRewarded = sub;
		}
		if (lastRewarded != null)
		{
			_lastQuestSub = new QuestSub(lastRewarded, GuideQuestSubState.REWARD_COMPLETE);
		}
	}

	private GuideQuestSubState GetState(int questSubId)
	{
		GuideQuestSubState state;
		if (_subStates.TryGetValue(questSubId, out state))
		{
			return state;
		}
		return GuideQuestSubState.PROGRESS;
	}

	/// <summary>
	/// A tutorial that a guide step links to opens only while that step is the open one; a
	/// tutorial with no quest link always may.
	/// </summary>
	public bool EnableTutorialWithGuideQuest(int tutorialNo)
	{
		if (TutorialDataManager.instance == null)
		{
			return false;
		}
		TutorialData tutoData = TutorialDataManager.instance.GetTutorialDataAsTutorialCode(tutorialNo);
		if (tutoData == null || Global.IsInvalidValue(tutoData.questLink))
		{
			return true;
		}
		return _currentQuestSub != null && _currentQuestSub.questSubTable.linkTutorial == tutorialNo;
	}

	/// <summary>
	/// Clears the open step when what the player already has meets its condition (back in the
	/// lobby), and tells the server.
	/// </summary>
	public void ChecekQuestClearAndSend()
	{
		if (_currentQuestSub == null || _currentQuestSub.state != GuideQuestSubState.PROGRESS)
		{
			return;
		}
		if (_currentQuestSub.condition.IsAleadyCleared())
		{
			ClearCurrentQuest();
		}
	}

	/// <summary>An event without a parameter (the deed itself is the condition).</summary>
	public void CheckQuestClear(GuideQuestSubClearType clearType, bool isDeferredResult = false)
	{
		CheckQuestClear(clearType, null, isDeferredResult);
	}

	/// <summary>
	/// An event of this kind happened with this parameter (a creature, a scenario index, a dungeon
	/// …). When it clears the open step, the server is told and, unless the caller shows it later
	/// (isDeferredResult), the sub clear window is shown.
	/// </summary>
	public void CheckQuestClear(GuideQuestSubClearType clearType, object parameter, bool isDeferredResult = false)
	{
		if (_currentQuestSub == null || _currentQuestSub.state != GuideQuestSubState.PROGRESS)
		{
			return;
		}
		if (_currentQuestSub.questSubTable.clearType != (int)clearType)
		{
			return;
		}
		if (_currentQuestSub.condition.IsCleared(parameter) == false)
		{
			return;
		}
		ClearCurrentQuest();
		if (isDeferredResult == false)
		{
			EventGenerator.instance.ShowGuideQuestSubClearUI(clearType);
		}
	}

	/// <summary>A dungeon was won: the dungeon steps take the dungeon, the scenario step its id.</summary>
	public void CheckQuestClear(DungeonData dungeon)
	{
		if (_currentQuestSub == null || dungeon == null)
		{
			return;
		}
		GuideQuestSubClearType clearType = (GuideQuestSubClearType)_currentQuestSub.questSubTable.clearType;
		switch (clearType)
		{
			case GuideQuestSubClearType.ScenarioDungeon:
				CheckQuestClear(clearType, dungeon.dgId);
				break;
			case GuideQuestSubClearType.CoCoDungeon:
			case GuideQuestSubClearType.RebirthDungeon:
			case GuideQuestSubClearType.SmeltDungeon:
				CheckQuestClear(clearType, dungeon);
				break;
		}
	}

	private void ClearCurrentQuest()
	{
		_currentQuestSub.state = GuideQuestSubState.CLEAR_AND_NEED_REWARD;
		_subStates[_currentQuestSub.questSubId] = GuideQuestSubState.CLEAR_AND_NEED_REWARD;
		NetworkManager.instance.SendGuideQuestSubClear(_currentQuestSub.questSubTable.questId,
			_currentQuestSub.questSubId, (short)GuideQuestSubState.CLEAR_AND_NEED_REWARD);
	}

	private static GuideQuestClearCondition MakeCondition(LobbyQuestSub questSubTable)
	{
		switch ((GuideQuestSubClearType)questSubTable.clearType)
		{
			case GuideQuestSubClearType.CheckSkillLevel: return new CheckSkillLevelCondition(questSubTable);
			case GuideQuestSubClearType.CheckTheStory: return new CheckTheStoryContidion(questSubTable);
			case GuideQuestSubClearType.JoinGuild: return new JoinGuildCondition(questSubTable);
			case GuideQuestSubClearType.LordMasteryUpgrade: return new LordMasteryLevelUpCondition(questSubTable);
			case GuideQuestSubClearType.OwnCharacter: return new HeroGetOrLevelUpCondition(questSubTable);
			case GuideQuestSubClearType.SkillLevelup: return new DoSkillLevelUpCondition(questSubTable);
			case GuideQuestSubClearType.ClearAllSubQuest: return new ClearAllSubQuestCondition(questSubTable);
			case GuideQuestSubClearType.ScenarioDungeon: return new SenarioDungeonClearCondition(questSubTable);
			case GuideQuestSubClearType.CoCoDungeon: return new CoCoDungeonClearCondition(questSubTable);
			case GuideQuestSubClearType.RebirthDungeon: return new RebirthDungeonClearCondition(questSubTable);
			case GuideQuestSubClearType.SmeltDungeon: return new SmeltDungeonClearCondition(questSubTable);
			case GuideQuestSubClearType.OwnCharacterInInventory: return new HeroGetOrLevelUpConditionWithInventory(questSubTable);
			case GuideQuestSubClearType.SetEquipment: return new SetEquipmentClearCondition(questSubTable);
			case GuideQuestSubClearType.ExpeditionLevel: return new ExpeditionLevelCondition(questSubTable);
			case GuideQuestSubClearType.GeneCulture: return new DoGeneCultureCondition(questSubTable);
			default: return new NoCondition(questSubTable);
		}
	}
}
