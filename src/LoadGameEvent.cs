/*
 * Builds game-event object trees from pipe-separated text, either a dungeon asset, a tutorial
 * asset bundle file or previously serialized data, and reads names out of such text. The public
 * loaders fetch the text and pass it to CreateGameEvent, which walks the lines in order and hands
 * trigger and action lines to LoadTriggerType and LoadActionType; those add components by type
 * name and fill them in. The isRestore flag picks DeserializeAsCsv over the self-setup methods, so
 * the same parser serves fresh loads and restores.
 */
using UnityEngine;

public class LoadGameEvent
{
	public GameObject LoadGameEvents(string eventName, string dungeonName, string stageSubjectPath, Transform parentTrans)
	{
		GameObject eventObj = null;

		TextAsset eventAsset = ResourceManager.GetDungeonTextAsset(dungeonName, stageSubjectPath, eventName);
		if (eventAsset == null)
		{
			string message = string.Format("No {0} in {1}", eventName, dungeonName);
			DebugUtility.LogWarning(message);
			return eventObj;
		}

        eventObj = CreateGameEvent(eventName, parentTrans, eventAsset.text, false, false);
        if (eventObj == null)
        {
            DebugUtility.LogError("CreateGameEvent is null");
            return null;
        }
		return eventObj;
	}

	public GameObject LoadTutorialGameEvents(string fileName, Transform parentPanel)
	{
		GameObject tutoEventsObj = null;

		string                                         assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/Tutorial/", fileName, false);
		TextAsset eventAsset      = ResourceManager.LoadResourceFromAssetBundle<TextAsset>(assetBundlePath, fileName, true);
		if (eventAsset == null) {
			return tutoEventsObj;
		}

        tutoEventsObj = CreateGameEvent(fileName, parentPanel, eventAsset.text, true, false);
        if (tutoEventsObj == null)
        {
            DebugUtility.LogError("CreateGameEvent is null");
            return null;
        }
		return tutoEventsObj;
	}

	/// <summary>
	/// Expects repeating blocks of lines: a header whose second field names the event, one trigger
	/// line, a line whose second field is the action count N, then N action lines. Returns the
	/// inactive container holding one child per event.
	/// </summary>
	private GameObject CreateGameEvent(string eventName, Transform parentTrans, string strData, bool isSetTutorial, bool isRestore)
	{
		//담겨질 GameObject
		GameObject eventParentObj = new GameObject(eventName);
		Transform evtParentTrans = eventParentObj.transform;
		evtParentTrans.parent = parentTrans;
		// The container starts inactive, so the children and the components added below stay
		// inactive in the hierarchy; their Awake and OnEnable wait until the caller activates it.
		eventParentObj.SetActive(false);

		string[] eventDatas = strData.Split('\n');
		string[] tokenData;
		int tokenCount = 0;
		int tokenLength = eventDatas.Length;
		int actionDataIdx = 0;
		GameObject eventObj;
		Transform eventTrans;

		// Parsing stops at any header or count line with one field or fewer, or when the next
		// expected line lies past the end of the text.
		for (; ; )
		{
			tokenData = eventDatas[tokenCount].Split('|');
			if (IsChkData(1, tokenData.Length)) break;
			tokenCount++;
			if (IsEndLine(tokenCount, tokenLength)) break;

			// The GameEvent component is added by LoadTriggerType on this child, and
			// LoadActionType later looks it up, so the trigger line must always be parsed before
			// the actions.
			eventObj = new GameObject(tokenData[1]); //게임이벤트 이름
			eventTrans = eventObj.transform;
			eventTrans.parent = evtParentTrans;
			LoadTriggerType(eventTrans, eventDatas[tokenCount], isSetTutorial, isRestore);
			tokenCount++;
			if (IsEndLine(tokenCount, tokenLength)) break;

			tokenData = eventDatas[tokenCount].Split('|');
			if (IsChkData(1, tokenData.Length)) break;
			actionDataIdx =  int.Parse(tokenData[1]); // actionData for's
			tokenCount++;
			if (IsEndLine(tokenCount, tokenLength)) break;

			// Each action line is consumed even if LoadActionType skips it, so the counter stays
			// aligned with the declared count.
			for (int idx = 0; idx < actionDataIdx; idx++)
			{
				LoadActionType(eventTrans, eventDatas[tokenCount], isRestore);
				tokenCount++;
				if (IsEndLine(tokenCount, tokenLength)) break;
			}

			// Ends when at most one line remains. With five lines (header, trigger, "x|2", two
			// actions), tokenCount reaches 5 and 5 >= 4 stops the loop, which also covers a
			// trailing empty line after the last newline.
			if (IsEndLine(tokenCount, tokenLength - 1)) break;
		}
		return eventParentObj;
	}

	private bool IsEndLine(int curlen, int maxlen)
	{
		if(curlen < maxlen)	return false;
		return true;
	}

	private bool IsChkData(int min, int cur)
	{
		if (cur <= min) return true;
		else return false;
	}

    private void LoadTriggerType(Transform trans, string triggerdata, bool isSetTuto, bool isRestore)
    {
        GameEvent gameEvent = trans.gameObject.AddComponent<GameEvent>();
        string[] tokenData = triggerdata.Split('|');
        if (tokenData.Length <= 0)
        {
            DebugUtility.LogWarning("LoadTriggerType tokenData length zero");
            return;
        }
        // The first field is a component type name, and the cast below assumes it is an
        // EventTrigger subtype; the whole field array, type name included, goes to the component.
        Component component = trans.gameObject.AddComponent(tokenData[0]);
        if (isRestore)
        {
            ((EventTrigger)component).DeserializeAsCsv(tokenData);
        }
        else
        {
            ((EventTrigger)component).SelfCreateTrigger(tokenData);
        }

        gameEvent.trigger = component as EventTrigger;
    }

	private void LoadActionType(Transform trans, string actiondata, bool isRestore)
    {
        GameEvent gameEvent = trans.gameObject.GetComponent<GameEvent>();
        if (gameEvent == null)
        {
            DebugUtility.LogError("GameEvent Component is null");
            return;
        }

        string[] tokenData = actiondata.Split('|');
        if (tokenData.Length <= 0)
        {
            DebugUtility.LogWarning("LoadActionType tokenData length zero");
            return;
        }

        // A line with an empty type name adds nothing but still counts as one of the event's
        // actions.
        if (string.IsNullOrEmpty(tokenData[0]))
        {
            return;
        }
        
        Component component = trans.gameObject.AddComponent(tokenData[0]);

        if (isRestore)
        {
            ((EventAction)component).DeserializeAsCsv(tokenData);
        }
        else
        {
            ((EventAction)component).SelfSetupData(tokenData);
        }

        gameEvent.AddAction(component as EventAction);
    }

	/// <summary>
	/// Rebuilds events from serialized text with isRestore set, so triggers and actions use
	/// DeserializeAsCsv.
	/// </summary>
	public GameObject RestoreGameEvents(string eventName, string serializedObjectData, Transform parentTrans)
	{
		GameObject eventObj = CreateGameEvent(eventName, parentTrans, serializedObjectData, false, true);
        if (eventObj == null)
        {
            DebugUtility.LogError("CreateGameEvent is null");
		}

		return eventObj;
	}

	/// <summary>
	/// Returns the first name that resolves, scanning lines in order. Lines that match the tag but
	/// do not resolve are skipped; with none left the result is empty.
	/// </summary>
	public string GetTagSpawnName(TextAsset textAsset, string findTag) {
		if(textAsset == null) return string.Empty;

		string res = string.Empty;

		string[] eventDatas = textAsset.text.Split('\n');
		// Wrapping the tag in pipes matches only a whole field, not part of a longer one.
		string _findTag = "|" + findTag + "|";
		for (int i = 0; i < eventDatas.Length; i++) {
			if(eventDatas[i].Contains(_findTag)) {
				int charIndx = 0;
				string[] stringTokens = eventDatas[i].Split('|');
				for(int j=0; j<stringTokens.Length; j++) {
					if(stringTokens[j].Equals(findTag)) {
						charIndx = j+1;
						break;
					}
				}
				// The field after the tag is the kind and the next is a numeric id: for
				// "a|Boss|Monster|12" the tag sits at index 1, so charIndx is 2 and "12" is
				// parsed.
				if(stringTokens[charIndx].Equals("Monster")) {
					int index = -1;
					if(int.TryParse( stringTokens[charIndx+1], out index)) {
						MonsterData monInfo = MonsterDataManager.GetData(index);
						if(monInfo != null) {
							CreatureData creature = CreatureDataManager.GetData(monInfo.creatureid);
							if (creature != null)
							{
								return creature.name;
							}
						}
					}
				} else if(stringTokens[charIndx].Equals("MapObject")) {
					int index = -1;
					if(int.TryParse( stringTokens[charIndx+1], out index)) {
						MapObjectData objInfo = MapObjectDataManager.GetData(index);
						if(objInfo != null) return objInfo.objectName;
					}
				}
				continue;
			}
		}

		return res;
	}

	/// <summary>
	/// Yields text naming the mission target: the level limit as a number, the creature name, or
	/// "title name" for the limit character. Unknown or unresolved cases give an empty string.
	/// </summary>
	public string GetMissionTargetName(GameMissionEvent missionEvent) {
		switch (missionEvent.subMissionType) {
		case MISSIONTYPE.SETOFFENSIVE_LIMITLEVEL:
			SubSetOffensive reserveLevelMission = missionEvent as SubSetOffensive;
			return reserveLevelMission.GetLimitLevel.ToString();
		case MISSIONTYPE.SETOFFENSIVE_JOBTYPE:
			// Job-type missions have no target text and fall through to the empty result.
			break;
		case MISSIONTYPE.SETOFFENSIVE_EPICCHARACTER:
			SubSetOffensive bossEpicMission = missionEvent as SubSetOffensive;
			CreatureData epicCharInfo = CreatureDataManager.GetData(bossEpicMission.GetSpecialPlayerID);
			if(epicCharInfo != null) return epicCharInfo.name;
			break;
		case MISSIONTYPE.SETOFFENSIVE_LIMIT_EPICCHARACTER:
			SubSetOffensive epicCharLimitMission = missionEvent as SubSetOffensive;
			CreatureData epicLimitCharInfo = CreatureDataManager.GetData(epicCharLimitMission.GetLimitPlayerID);
			if(epicLimitCharInfo != null) return string.Format("{0} {1}", epicLimitCharInfo.title, epicLimitCharInfo.name);
			break;
		}
		return string.Empty;
	}
}
