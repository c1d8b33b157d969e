/*
 * Builds sub-mission components for a stage and reads party-restriction data from them. Each
 * source text is split on '/', and its first field, parsed as an integer, picks which
 * GameMissionEvent subclass AddComponentSubjectData adds to a container GameObject named
 * objSubMissionName. LoadSubMissionData (from up to three dungeon text assets) and
 * RestoreSubMissions (from saved strings) both leave that container inactive under the mission
 * panel. Both then store in _limitTurn the smallest turn limit among turn-limited missions.
 * CheckIntoEnterDungeonClear loads the same three texts from an asset bundle into a temporary
 * container, merges their formation limits into one result and destroys the container.
 */
using UnityEngine;

//====================================================================
// Stage에서 SubData를 Load하는 역활을 한다.
//====================================================================
public class LoadSubDataManager {

    /// <summary>
    /// Smallest turn limit among the loaded turn-limited sub missions. Both loaders reset it to
    /// int.MaxValue, so that value means no limit applies; it is 0 until a loader has run.
    /// </summary>
    int _limitTurn;

    /// <summary>
    /// Name given to every container GameObject this class creates: the kept ones under the mission
    /// panel and the temporary one in CheckIntoEnterDungeonClear.
    /// </summary>
    public readonly string objSubMissionName = "SubMission";

    public LoadSubDataManager()
    {
         
    }

    public int limitTurn
    {
        get { return _limitTurn; }
    }

    public bool LoadSubMissionData(string dungeonName, string subPath, Transform missonPanel)
    {        
        // Reset first so a limit from an earlier load cannot carry into this one, because the
        // minimum search below can only lower it.
        _limitTurn = int.MaxValue;

        GameObject dataSubObject = new GameObject(objSubMissionName);
        // The container is deactivated before any component is added, so Unity does not run the
        // components' Awake, OnEnable or Start until something activates it.
        dataSubObject.SetActive(false);
        dataSubObject.transform.parent = missonPanel;

        // Reassigned for every file that exists, so it ends as null, and the method returns false,
        // when none of the three files was found.
        GameMissionEvent gameevent = null;
        // 3단계 미션
        for (int nIndex = 0; nIndex < 3; nIndex++)
        {
            // The slot index 0..2 selects the file name through GameRule; a missing asset yields
            // null and that slot is skipped.
            string strFilename = GameRule.GetSubMissionStringAtIndex(nIndex);
            TextAsset textAsset = ResourceManager.GetDungeonTextAsset(dungeonName, subPath, strFilename);
            if (textAsset != null)
            {
                // The same '/'-separated fields are used twice: the first field picks the
                // component type, and the whole array, with the slot index, is handed to
                // OnLoadSubData to fill it.
                string[] subMissionData = textAsset.text.Split('/'); 
                gameevent = AddComponentSubjectData(textAsset.text, dataSubObject);
                gameevent.OnLoadSubData(subMissionData, nIndex, false);
            }
        }

        // The container was created in this call, so this collects only the components added
        // above.
        GameMissionEvent[] componentFrameEvent = dataSubObject.GetComponents<GameMissionEvent>();

        foreach (GameMissionEvent subEvent in componentFrameEvent)
        {
            bool isCheckLimitTurn = false;
            // Only these seven types carry a turn limit; any other type is skipped by the continue
            // below.
            switch (subEvent.subMissionType)
            {

                case MISSIONTYPE.KILL_ALLMOB_WITHIN_TURN:
                case MISSIONTYPE.KILL_EPICMONSTER_COUNT_WITHIN_TURN:
                case MISSIONTYPE.MAPOBJECT_PROTECT_TARGET:
                case MISSIONTYPE.MAPOBJECT_DESTROY_TARGET:
                case MISSIONTYPE.OVER_TURN_ALIVE_ALL:
                case MISSIONTYPE.OVER_TURN_ALIVE_OVER_ONE:
                case MISSIONTYPE.OFFENSIVE_SURVIVE:
                    isCheckLimitTurn = true;
                    break;
            }

            if (isCheckLimitTurn == false)
                continue;

            int nLimtTurnValue = subEvent.GetSubMissionLimitTurn(); 
            // A limit of -1 means the mission has no limit and is ignored; otherwise the smaller
            // value wins. Example: limits 15, -1 and 10 end with _limitTurn 10, and with no
            // turn-limited mission it stays int.MaxValue.
            if (_limitTurn >= nLimtTurnValue && nLimtTurnValue != -1)
            {
                _limitTurn = nLimtTurnValue;
            }
        }


        if (IsNoneSubMission(gameevent))
        {
            return false;
        }
        else
        {
            return true;
		}
    }

    bool IsNoneSubMission(GameMissionEvent eventData)
    {
        if(eventData == null)
            return true;
        
        return false;
    }

    void Start ()
    {
	
	}

    //====================================================================
    public GameMissionEvent AddComponentSubjectData(GameObject subjectObject, MISSIONTYPE subjectMissionType)
    {
        // Maps a mission type to the GameMissionEvent subclass that handles it and adds that
        // component to subjectObject; several types share one subclass. A null object, or a type
        // not listed here, adds nothing and returns null.
        if (subjectObject == null)
            return null;

        switch (subjectMissionType)
        {
            case MISSIONTYPE.COLLECTED_ITEM_WITHIN_TURN:
            case MISSIONTYPE.COLLECTED_NOITEM:
                return subjectObject.AddComponent<SubCollectedItem>();

            case MISSIONTYPE.KILL_EPICMONSTER_WITHIN_TURN:
            case MISSIONTYPE.KILL_ALLMOB_WITHIN_TURN:
            case MISSIONTYPE.KILL_ALLMOB_AFTER_TURN:
            case MISSIONTYPE.KILL_EPICMONSTER_COUNT_WITHIN_TURN:
            case MISSIONTYPE.KILL_LAST_BOSS_MONSTER:
                return subjectObject.AddComponent<SubKillTargets>();

            case MISSIONTYPE.ARRIVAL_SKILLTILE_NOBODY:
            case MISSIONTYPE.ARRIVAL_SKILLTILE_ALLPLAYER:
                return subjectObject.AddComponent<SubArrivalSpot>();

            case MISSIONTYPE.OFFENSIVE_NODAMAGE:
            case MISSIONTYPE.OFFENSIVE_NODIED:
            case MISSIONTYPE.OFFENSIVE_ATTACKDEFAULT:
                return subjectObject.AddComponent<SubOffensiveChallenge>();

            case MISSIONTYPE.SETOFFENSIVE_LIMITLEVEL:
            case MISSIONTYPE.SETOFFENSIVE_JOBTYPE:
            case MISSIONTYPE.SETOFFENSIVE_EPICCHARACTER:
            case MISSIONTYPE.SETOFFENSIVE_LIMIT_EPICCHARACTER:
            case MISSIONTYPE.OFFENSIVE_MINIMUMPARTY:
                return subjectObject.AddComponent<SubSetOffensive>();

            case MISSIONTYPE.LORDSKILL_EPICMONSTER:
            case MISSIONTYPE.LORDSKILL_LASTMONSTER:
            case MISSIONTYPE.LORDSKILL_CANNOTUSE:
				return subjectObject.AddComponent<SubLordSkill>();

            case MISSIONTYPE.MAPOBJECT_PROTECT_TARGET:
            case MISSIONTYPE.MAPOBJECT_DESTROY_TARGET:
                return subjectObject.AddComponent<SubMapObject>();

            case MISSIONTYPE.OFFENSIVE_SURVIVE:
            case MISSIONTYPE.OVER_TURN_ALIVE_ALL:
            case MISSIONTYPE.OVER_TURN_ALIVE_OVER_ONE:
                return subjectObject.AddComponent<SubOverTurn>();

            case MISSIONTYPE.OCCUPY_ALL_PLACETILE:
            case MISSIONTYPE.OCCUPY_TILE_ENEMY_PLAYERWIN:
                return subjectObject.AddComponent<SubOccupyTiles>();

            default:
                return null;
        }
    }

    public GameMissionEvent AddComponentSubjectData(string mydata,  GameObject subjectObject)
    {
        if (subjectObject == null)
            return null;

        // Only the first '/'-separated field is read. For text beginning "7/" the type is
        // (MISSIONTYPE)7; int.Parse throws on a non-numeric first field, and a null mydata throws
        // at Split.
        string[] strMyData = mydata.Split('/');
        int dataIndex = 0;
        MISSIONTYPE subjectMissionType = (MISSIONTYPE)int.Parse(strMyData[dataIndex]);
        GameMissionEvent newevent = AddComponentSubjectData(subjectObject, subjectMissionType);

        return newevent;
    }

    /// <summary>
    /// Reads the mission type from the first '/' field without creating any component. Null or
    /// empty text gives MISSIONTYPE.NONE instead of a parse error.
    /// </summary>
    public MISSIONTYPE HasSubEventType(string mydata)
    {

        if (string.IsNullOrEmpty(mydata))
        {
            return MISSIONTYPE.NONE;
        }
        string[] strMyData = mydata.Split('/');
        MISSIONTYPE subjectMissionType = (MISSIONTYPE)int.Parse(strMyData[0]);

        return subjectMissionType;
    }
    
    // 클리어 하지 못하는 것들은 정산에서 편성한 것들이다.
    public static bool IsNotClearMission(MISSIONTYPE missonType)
    {
        // Returns false only for the six party-formation types listed below and true for every
        // other type, including NONE.
        bool bFlag = false;

        switch (missonType)
        {
            case MISSIONTYPE.OFFENSIVE_ATTACKDEFAULT:
            case MISSIONTYPE.SETOFFENSIVE_JOBTYPE:
            case MISSIONTYPE.SETOFFENSIVE_LIMITLEVEL:
            case MISSIONTYPE.SETOFFENSIVE_EPICCHARACTER:
            case MISSIONTYPE.SETOFFENSIVE_LIMIT_EPICCHARACTER:
            case MISSIONTYPE.OFFENSIVE_MINIMUMPARTY:
                break;
            default:
                bFlag = true;
                break;
        }
        return bFlag;
    }

    /// <summary>
    /// Reads a dungeon's three sub missions from its asset bundle before entry and reports the
    /// formation limits and lord-skill use they impose. Only lord-skill and party-formation types
    /// are processed; for any other type only the type is read. The work happens on a temporary
    /// container that is destroyed before returning.
    /// </summary>
    public void CheckIntoEnterDungeonClear(string dungeonName, DungeonMissionType subPath, out completedMissonInfo completedmissonInfo)
    {
        SubMissionClearInfo[] subClearInfo = new SubMissionClearInfo[3];

        string pathfolder = string.Format("{0}{1}", "/Resources/GameData/", GameStage.GetResRegionPath(dungeonName, true));
        GameObject dataSubObject = new GameObject(objSubMissionName);

        
        string[] strfilenames = new string[3];

        GameMissionEvent gameevent = null;
        // -1 and JobType.None are the no-restriction values; any field that no file sets keeps its
        // value in the result.
        completedMissonInfo retvalue = new completedMissonInfo();        
        retvalue.jobType = JobType.None;
        retvalue.level = -1;
        retvalue.characterID = -1;
        retvalue.limitCharacterID = -1;
        retvalue.needMinimumCharacters = -1;		
        retvalue.IsUsingLordSkill = false;		
        for (byte nIndex = 0; nIndex < strfilenames.Length; nIndex++)
        {
            // Files are Sub00, Sub01 and Sub02, all taken from the bundle named by dungeonName, an
            // underscore and the subPath enum name.
            string filename = string.Format("Sub0{0}", nIndex);
            string bundleSubpPathName = string.Format("{0}_{1}", dungeonName, subPath.ToString());
            string path =  ResourceManager.GetAssetBundlePath(pathfolder, bundleSubpPathName, false);            
            TextAsset textAsset = ResourceManager.LoadResourceFromAssetBundle<TextAsset>(path, filename, true);

            // Each slot is reset to the no-restriction values first, so a missing file or a
            // non-formation type leaves neutral values for the merge below.
            subClearInfo[nIndex].limitLevel = -1;
            subClearInfo[nIndex].jobType = JobType.None;
            subClearInfo[nIndex].characterID = -1;
            subClearInfo[nIndex].limitPlayerID = -1;
            subClearInfo[nIndex].needMinimumCharacters = -1;
			if (textAsset != null)
			{
				
				MISSIONTYPE missonType = HasSubEventType(textAsset.text);
				// 공격대 운용과 마법 미션/일반 미션
				// SetOffensive & Magic Mission Progress

				if (MISSIONTYPE.LORDSKILL_EPICMONSTER  == missonType ||
					MISSIONTYPE.LORDSKILL_LASTMONSTER == missonType)
				{
					// Lord-skill missions only raise this flag. They create no component, so they
					// do not count for the gameevent check below.
					retvalue.IsUsingLordSkill = true;	
				}
				else
				{
					switch (missonType)
					{
					case MISSIONTYPE.SETOFFENSIVE_EPICCHARACTER:
					case MISSIONTYPE.SETOFFENSIVE_JOBTYPE:
					case MISSIONTYPE.SETOFFENSIVE_LIMIT_EPICCHARACTER:
					case MISSIONTYPE.OFFENSIVE_MINIMUMPARTY:
					case MISSIONTYPE.SETOFFENSIVE_LIMITLEVEL:
						{
							string[] subMissionData = textAsset.text.Split('/');
							// The component is built and loaded as in LoadSubMissionData, then
							// copies its limits into this slot through OnConfirmMissionClearInfo.
							gameevent = AddComponentSubjectData(textAsset.text, dataSubObject);
							gameevent.OnLoadSubData(subMissionData, nIndex, false);
							gameevent.OnConfirmMissionClearInfo(out subClearInfo[nIndex]);
						}
						break;
					}
				}
			}
		}

        // The merge runs only if at least one formation-type mission was loaded. For each field
        // the first slot in file order that holds something other than -1 or None wins; for
        // example, limitLevel values -1, 30 and 40 give level 30.
        if (!IsNoneSubMission(gameevent))
        {
            // 제일 큰 값(or 제한 레벨을) 불러와야해서
            for (byte nIndex = 0; nIndex < subClearInfo.Length; nIndex++)
            {
                // 처음 정보가 아니라면 기존의 정보를 유지
                if (retvalue.jobType == JobType.None)
                    retvalue.jobType = subClearInfo[nIndex].jobType;

                // 제한 레벨은 똑같은게 여러개 있을 수 없어서
                if (retvalue.level == -1)
                    retvalue.level = subClearInfo[nIndex].limitLevel;

                if (retvalue.characterID == -1)
                    retvalue.characterID = subClearInfo[nIndex].characterID;

                if (retvalue.limitCharacterID == -1)
                    retvalue.limitCharacterID = subClearInfo[nIndex].limitPlayerID;

                if (retvalue.needMinimumCharacters == -1)
                    retvalue.needMinimumCharacters = subClearInfo[nIndex].needMinimumCharacters;
            }
        }

        completedmissonInfo = retvalue;

        gameevent = null;
        strfilenames = null;
        subClearInfo = null;
        // DestroyImmediate removes the container and its components at once, instead of at the end
        // of the frame as Object.Destroy would.
        Object.DestroyImmediate(dataSubObject);
    }

    /// <summary>
    /// Rebuilds the sub missions from saved strings instead of asset files. Each string's first '/'
    /// field picks the component, which then fills itself through DeserializeAsCsv. The limit-turn
    /// search and the return value follow LoadSubMissionData, and an empty array returns false.
    /// </summary>
    public bool RestoreSubMissions(string[] subMissionDatas, Transform missonPanel)
    {
        _limitTurn = int.MaxValue;

        GameObject dataSubObject = new GameObject(objSubMissionName);
        dataSubObject.SetActive(false);
        dataSubObject.transform.parent = missonPanel;

        GameMissionEvent gameevent = null;
        // subMissionDatas은 3개의 배열만이 존재하는데 index를 체크해야한다.
        for (int nIndex = 0; nIndex < subMissionDatas.Length; nIndex++)
        {
            // Every entry must be non-null and start with a numeric type, since Split and
            // int.Parse run on each one.
            string[] strMyData = subMissionDatas[nIndex].Split('/');
            int dataIndex = 0;
            MISSIONTYPE subjectMissionType = (MISSIONTYPE)int.Parse(strMyData[dataIndex]);
            gameevent = AddComponentSubjectData(dataSubObject, subjectMissionType);
            gameevent.DeserializeAsCsv(strMyData, nIndex);
        }

        GameMissionEvent[] componentFrameEvent = dataSubObject.GetComponents<GameMissionEvent>();

        foreach (GameMissionEvent subEvent in componentFrameEvent)
        {
            bool isCheckLimitTurn = false;
            // The same types are checked for a limit here as when loading.
            switch (subEvent.subMissionType)
            {

                case MISSIONTYPE.KILL_ALLMOB_WITHIN_TURN:
                case MISSIONTYPE.OFFENSIVE_SURVIVE:
                case MISSIONTYPE.KILL_EPICMONSTER_COUNT_WITHIN_TURN:
                case MISSIONTYPE.MAPOBJECT_PROTECT_TARGET:
                case MISSIONTYPE.MAPOBJECT_DESTROY_TARGET:
                case MISSIONTYPE.OVER_TURN_ALIVE_ALL:
                case MISSIONTYPE.OVER_TURN_ALIVE_OVER_ONE:
                    isCheckLimitTurn = true;
                    break;
               
            }

            if (isCheckLimitTurn == false)
                continue;

            int nLimtTurnValue = subEvent.GetSubMissionLimitTurn();
            if (_limitTurn >= nLimtTurnValue && nLimtTurnValue != -1)
            {
                _limitTurn = nLimtTurnValue;
            }
        }

        if (IsNoneSubMission(gameevent))
        {
            return false;
        }
        else
        {
            return true;
        }
	}
}
