/*
 * Looks up stage objects held by the GameStage singleton by data id or by tag name, through a
 * singleton created on first use. Both list searches first check that the needed camp exists and
 * is not empty. They then clear one shared list, fill it from the matching collection, and return
 * null instead of an empty list. The single-object variants call the list searches and return the
 * first entry. Every returned list is the same instance, so a later search clears and refills the
 * list an earlier caller received.
 */
using UnityEngine;

public class EventActionManager
{
    /// <summary>
    /// Reused by both list searches as the result buffer; it is created once along with the
    /// singleton and never replaced.
    /// </summary>
    BetterList<Character> characterList;

    static EventActionManager _instance = null;

    public static EventActionManager instance { 
        get {
                // The result buffer is allocated here on first access, so the searches must be
                // reached through instance.
                if(_instance == null)
                {
                    _instance = new EventActionManager();
                    _instance.characterList = new BetterList<Character>();
                }
                return _instance; } 
    }

	void Awake () 
	{             
	}
	
	void OnEnable() 
	{
	}

	void OnDisable() 
	{
	}

	
	void Start () 
	{
	}
	
	void OnDestroy() 
	{
	}


    /// <summary>
    /// 지정하는 캐릭터 타입 별로 해당 캐릭터들을 검색합니다.
    /// </summary>
    public BetterList<Character> GetStageObjectsWithDataId(StageObjectType objectType, int dataId)
    {
        // Every search needs at least one camp, even for NPC, map object or map item types; with
        // none, null is returned before the type is looked at.
        if (GameStage.instance.allCamps == null)
        {
            return null;
        }

        if (GameStage.instance.allCamps.Count <= 0)
        {
            return null;
        }

        // The per-type guards below cover only Player, Monster and MapObject; Npc and MapItem
        // searches go straight to their collections.
        if (objectType == StageObjectType.Player)
        {
            if (GameStage.instance.playerCamp == null)
            {
                return null;
            }

            if (GameStage.instance.playerCamp.Count <= 0)
            {
                return null;
            }
        }

        if (objectType == StageObjectType.Monster)
        {
            if (GameStage.instance.opponentCamp == null)
            {
                return null;
            }

            if (GameStage.instance.opponentCamp.Count <= 0)
            {
                return null;
            }

        }

        if (objectType == StageObjectType.MapObject)
        {
            if (GameStage.instance.mapobjCamp == null)
            {
                return null;
            }

            if (GameStage.instance.mapobjCamp.Count <= 0)
            {
                return null;
            }
        }
        

        // Clearing here drops the previous call's results, so callers still holding the returned
        // list see its contents replaced.
        characterList.Clear();

        switch (objectType)
        {
            case StageObjectType.Player:
                // Player and Monster add exactly one entry, whatever the camp's lookup returns,
                // rather than scanning the camp.
                characterList.Add(GameStage.instance.playerCamp.GetMemberWithDataId(dataId));
                break;

            case StageObjectType.Monster:
                characterList.Add(GameStage.instance.opponentCamp.GetMemberWithDataId(dataId));
                break;

            // All three NPC kinds search the same npcs collection and match only on data id, so
            // the requested kind does not narrow the result.
            case StageObjectType.Npc:
            case StageObjectType.NpcPlayer:
            case StageObjectType.NpcLordCharacter:
                foreach (Npc npc in GameStage.instance.npcs)
                {
                    if (npc.data.id == dataId)
                    {
                        characterList.Add(npc);
                    }
                }
                break;

            case StageObjectType.MapObject:
                foreach (MapObject mapObj in GameStage.instance.mapobjCamp)
                {
                    if (mapObj.data.id == dataId)
                    {
                        characterList.Add(mapObj);
                    }
                }
                break;

            case StageObjectType.MapItem:
                foreach (MapItem mapItem in GameStage.instance.items)
                {
                    if(mapItem.data.id == dataId)
                    {
                        characterList.Add(mapItem);
                    }
                }
              
                break;
        }
          
        

        // An empty match returns null, so callers test for null rather than for a size of zero.
        if (this.characterList.size <= 0)
        {
            return null;
        }

        return this.characterList;
    }

    /// <summary>
    /// 지정하는 캐릭터 타입 별로 해당 캐릭터들을 검색합니다.
    /// </summary>
    public Character GetStageObjectWithDataId(StageObjectType objectType, int dataId)
    {
        // The first match in list order wins; for example, two NPCs with data id 5 give whichever
        // comes first in npcs.
        BetterList<Character> tempList = GetStageObjectsWithDataId(objectType, dataId);
        
        if(tempList == null)
        {
            return null;
        }
        else
        {
            return tempList[0];
        }
    }



    /// <summary>
    /// 지정하는 캐릭터의 태그 이름으로 캐릭터들을 검색합니다.
    /// </summary>
	public BetterList<Character> GetStageObjectsWithTagname(StageObjectType objectType, string tagname) 
	{
        // A null or empty tag name returns null at once.
        if (string.IsNullOrEmpty(tagname) || GameStage.instance.allCamps == null)
        {
            return null;
        }
        
        if (GameStage.instance.allCamps.Count <= 0)
        {
            return null;
        }

        if (objectType == StageObjectType.Player)
        {
            if (GameStage.instance.playerCamp == null ||
                GameStage.instance.playerCamp.Count <= 0)
            {
                return null;
            }
        }

        if (objectType == StageObjectType.Monster)
        {
            if (GameStage.instance.opponentCamp == null ||
                GameStage.instance.opponentCamp.Count <= 0)
            {
                return null;
            }
        }

        if (objectType == StageObjectType.MapObject)
        {
            if (GameStage.instance.mapobjCamp == null ||
                GameStage.instance.mapobjCamp.Count <= 0)
            {
                return null;
            }
        }

        characterList.Clear();

        switch (objectType)
        {
            case StageObjectType.Player:
                // Each candidate is kept when its gametag reports an equal tag name; how names are
                // compared is decided by IsEqualTagName.
                foreach(Character character in GameStage.instance.playerCamp)
                {
                    if(character.gametag.IsEqualTagName(tagname))
                    {
                        characterList.Add(character);
                    }
                }
                break;

            case StageObjectType.Monster:
                foreach (Character character in GameStage.instance.opponentCamp)
                {
                    if (character.gametag.IsEqualTagName(tagname))
                    {
                        characterList.Add(character);
                    }
                }
                break;

            case StageObjectType.Npc:
            case StageObjectType.NpcPlayer:
            case StageObjectType.NpcLordCharacter:
                // The NPC and map item collections get their null check here because the guards
                // above do not cover them.
                if (GameStage.instance.npcs == null)
                    return null;
                foreach(Character character in GameStage.instance.npcs)
                {
                    if (character.gametag.IsEqualTagName(tagname))
                    {
                        characterList.Add(character);
                    }
                }
                break;

            case StageObjectType.MapObject:
                if (GameStage.instance.mapobjCamp == null)
                {
                    return null;
                }
                
                foreach(Character character in GameStage.instance.mapobjCamp)
                {
                    if (character.gametag.IsEqualTagName(tagname))
                    {
                        characterList.Add(character);
                    }
                }
                break;


            case StageObjectType.MapItem:
                if (GameStage.instance.items == null)
                    return null;
                foreach(Character character in GameStage.instance.items)
                {
                    if (character.gametag.IsEqualTagName(tagname))
                    {
                        characterList.Add(character);
                    }
                }

                break;
        }



        if (this.characterList.size <= 0)
        {
            return null;
        }
        

        return this.characterList;
	}
	

    public Character GetStageObjectWithTagname(StageObjectType objectType, string tagname)
    {
        // As with GetStageObjectWithDataId, the first tag match wins and null means no match.
        BetterList<Character> tempList = GetStageObjectsWithTagname(objectType, tagname);

        if (tempList == null)
        {
            return null;
        }
        else
        {
            return tempList[0];
        }
    }
}
