/*
 * Queues reward popup elements and plays them one at a time. Elements come from lord level-ups,
 * skill and intimacy unlock events, and artifact discovery. Each element played is removed from
 * the queue, and its completion event starts the next one. When the queue empties or nothing
 * matches the requested type, AllComplete raises OnCompleteRewardDirectEvent. A first clear of an
 * adventure dungeon raises a system notification instead of queuing. Event subscriptions made in
 * Awake are removed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardDirectGUIManager : MonoBehaviour 
{
	private bool isOnlyCreature;

	/// <summary>
	/// Elements wait here as inactive children of this object. An element leaves the list when it
	/// starts playing and then destroys itself.
	/// </summary>
	private List<LevelUPRewardDirectBaseElement> directionElements = new List<LevelUPRewardDirectBaseElement>();

	/// <summary>
	/// All plays the queue in order. Any other value plays only elements reporting that type.
	/// </summary>
	private RewardPopupDirectionType directionType = RewardPopupDirectionType.All;

	public delegate void OnCompleteRewardDirectHandler();
	public event OnCompleteRewardDirectHandler OnCompleteRewardDirectEvent;

  #region LIFETIME OF GAME

	void Awake()
	{
		EventGenerator.instance.OnInventoryCreature += OnGameInventory;
		EventGenerator.instance.OnDungeonClear += OnDungeonClear;
		EventGenerator.instance.OnUpdateExpedition += OnUpdateExpedition;
	}

	void OnEnable() { }

	void OnDisable() { }

	void Start() { }

	void OnDestroy()
	{
		// Only queued, unplayed elements are destroyed here. Elements already playing were removed
		// from the list earlier.
		if(directionElements != null)
		{
			for(int i = 0; i < directionElements.Count; i++)
			{
				if(directionElements[i] != null)
					Destroy(directionElements[i].gameObject);
			}
			directionElements.Clear();
		}

		if(EventGenerator.instance != null)
		{
			EventGenerator.instance.OnInventoryCreature -= OnGameInventory;
			EventGenerator.instance.OnDungeonClear -= OnDungeonClear;
			EventGenerator.instance.OnUpdateExpedition -= OnUpdateExpedition;
		}
	}

#endregion

  #region PUBLIC FUNCTIONS

	/// <summary>
	/// Drops every queued element without playing it and without raising
	/// OnCompleteRewardDirectEvent.
	/// </summary>
	public void Init()
	{
		for(int i = 0; i < directionElements.Count; i++)
		{
			Destroy(directionElements[i].gameObject);
		}
		directionElements.Clear();
	}

	public void PlayDirection(RewardPopupDirectionType rewardDirectionType)
	{
		directionType = rewardDirectionType;
		isOnlyCreature = false;
		// If no queued element has the requested type, PlayEachElement returns false and
		// completion fires at once.
		if(directionElements.Count > 0)
		{
			if(PlayEachElement() == false)
				AllComplete();
		}
		else
		{
			AllComplete();
		}
	}

	public void PlayDirection(bool onlyCreature = false)
	{
		directionType = RewardPopupDirectionType.All;
		isOnlyCreature = onlyCreature;
		if(directionElements.Count > 0)
		{
			// In All mode PlayEachElement always plays the head when the list is non-empty, so its
			// result can be ignored here.
			PlayEachElement();
		}
		else
		{
			AllComplete();
		}
	}

	private bool PlayEachElement()
	{
		if(directionType == RewardPopupDirectionType.All)
		{
			LevelUPRewardDirectBaseElement element = directionElements[0];
			directionElements.RemoveAt(0);

			// The handler is subscribed before PlayDirect, so an element that finishes immediately
			// still advances the queue.
			element.OnCompleteDirectionEvent += OnCompleteDirect;
			element.PlayDirect();

			return true;
		}

		// Takes the first matching element and leaves the rest queued for a later call. Example:
		// with [Lord, Friendly, OpenSkill] and type OpenSkill, index 2 plays and [Lord, Friendly]
		// remain.
		for(int i = 0; i < directionElements.Count; i++)
		{
			LevelUPRewardDirectBaseElement element = directionElements[i];
			if(directionType != element.GetRewardPopupDirectionType())
				continue;

			directionElements.RemoveAt(i);
			element.OnCompleteDirectionEvent += OnCompleteDirect;
			element.PlayDirect();
			return true;
		}

		return false;
	}

	private void AllComplete()
	{
		OnCompleteRewardDirectHandler onCompleteRewardDirectEvent = OnCompleteRewardDirectEvent;
		if(onCompleteRewardDirectEvent != null)
			onCompleteRewardDirectEvent();


		// 팝업리워드창이 있는지 확인
		if(GUIManager.instance.IsOpen(WindowType.DungeonResult))
		{
			// 던전리설트 리워드 스킬 알림.
			if(directionType == RewardPopupDirectionType.CreatureOpenSkill
				|| directionType == RewardPopupDirectionType.All)
			{
				EventGenerator.instance.UpdateDungeonResultReward(DungeonResultRewardType.SkillOpen);
			}
		}
					

		// In typed mode, unmatched elements stay queued rather than being cleared.
		if(directionType == RewardPopupDirectionType.All)
			directionElements.Clear();

		// Reset so the next PlayDirection or completion starts from All unless told otherwise.
		directionType = RewardPopupDirectionType.All;
	}

	public void LordLevelUpReward(int beforeLevel, int afterLevel, int maxStamina, int battlePoint, int supportPoint)
	{
		// Nothing is queued unless the level actually rose.
		int lvDif = afterLevel - beforeLevel;

		if(lvDif <= 0)
			return;

		Debug.Log("ZY:LevelUp");

		LordData lord = LordUserManager.instance.lordData;
		LordUser user = LordUserManager.instance.lordUser;

		NetworkManager.instance.UpdatePlayerLevel("upgradeRole", afterLevel.ToString(), lord.lordID.ToString(), user.nickName);

		// The analytics account level is updated only outside the inspect server. The network
		// level report is sent in both cases.
		if(!GameConfig.instance.isInspectServer)
		{
			TDGAAccount account = TDGAAccount.SetAccount(lord.lordID.ToString());
			account.SetLevel(afterLevel);
		}


		// Each gain is clamped at zero against the values held before this update. Example: new
		// max stamina 60 against 55 shows 5, while a lower new value shows 0.
		int staminaDif = 0;
		if(maxStamina > user.maxStamina)
			staminaDif = maxStamina - user.maxStamina;

		int bpDif = 0;
		if(battlePoint > lord.battlePoint)
			bpDif = battlePoint - lord.battlePoint;

		int spDif = 0;
		if(supportPoint > lord.supportPoint)
			spDif = supportPoint - lord.supportPoint;

		WidgetGUIPrefabs prefabsWindow = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		LevelUPRewardDirectLordElement element = UnityEngine.Object.Instantiate(prefabsWindow.getLordLevelUPElementPrefab) as LevelUPRewardDirectLordElement;
		UtilFunc.SetTransform(element.gameObject, this.transform, prefabsWindow.getLordLevelUPElementPrefab.transform);
		// Kept inactive until its turn in PlayEachElement.
		element.gameObject.SetActive(false);

		element.UpdateLordLevelupInfo(beforeLevel, afterLevel, staminaDif, bpDif, spDif);

		directionElements.Add(element);
	}

  #endregion

  #region UTIL FUNCTIONS

	/// <summary>
	/// Called when an element finishes. An empty queue ends the run. In typed mode, a queue with no
	/// further match also ends it.
	/// </summary>
	private void OnCompleteDirect()
	{
		if(directionElements.Count == 0)
		{
			AllComplete();
			return;
		}

		if(PlayEachElement() == false)
			AllComplete();
	}

	private void OnGameInventory(CreatureInventoryEventType invenEvent, long instanceID, bool isSuccess)
	{
		// Only these six unlock events produce an element. Every other inventory event is ignored.
		if(invenEvent != CreatureInventoryEventType.OpenSecondSkill
			&& invenEvent != CreatureInventoryEventType.OpenThirdSkill
			&& invenEvent != CreatureInventoryEventType.OpenPassiveSkill
			&& invenEvent != CreatureInventoryEventType.OpenLoveC2
			&& invenEvent != CreatureInventoryEventType.OpenLoveC3
			&& invenEvent != CreatureInventoryEventType.OpenAwakeningSkill)
			return;

		bool IsOpenSkill = false;
		bool IsFriendly = false;
		int skillIndex = 0;

		// Skill unlocks map second, third, passive and awakening to indexes 1 to 4. Intimacy
		// unlocks map LoveC2 and LoveC3 to indexes 1 and 2.
		if(invenEvent == CreatureInventoryEventType.OpenSecondSkill)
		{
			IsOpenSkill = true;
			skillIndex = 1;
		}
		else if(invenEvent == CreatureInventoryEventType.OpenThirdSkill)
		{
			IsOpenSkill = true;
			skillIndex = 2;
		}
		else if(invenEvent == CreatureInventoryEventType.OpenPassiveSkill)
		{
			IsOpenSkill = true;
			skillIndex = 3;

		}
		else if(invenEvent == CreatureInventoryEventType.OpenLoveC2)
		{
			IsFriendly = true;
			skillIndex = 1;
		}
		else if(invenEvent == CreatureInventoryEventType.OpenLoveC3)
		{
			IsFriendly = true;
			skillIndex = 2;
		}

		else if (invenEvent == CreatureInventoryEventType.OpenAwakeningSkill)
		{
			IsOpenSkill = true;
			skillIndex = 4;
		}

		WidgetGUIPrefabs prefabsWindow = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

		if(IsOpenSkill)
		{
			LevelUPRewardDirectOpenSkillElement element = UnityEngine.Object.Instantiate(prefabsWindow.getSkillElementPrefab) as LevelUPRewardDirectOpenSkillElement;
			UtilFunc.SetTransform(element.gameObject, this.transform, prefabsWindow.getSkillElementPrefab.transform);
			element.gameObject.SetActive(false);

			// The element is queued only when it could be filled for this creature and skill
			// index.
			if(element.UpdateCreatureSkill(instanceID, skillIndex) == true)
				directionElements.Add(element);
		}
		else if(IsFriendly)
		{
			RebirthRewardDirectFriendlyElement element = UnityEngine.Object.Instantiate(prefabsWindow.getFriendlyElementPrefab) as RebirthRewardDirectFriendlyElement;
			UtilFunc.SetTransform(element.gameObject, this.transform, prefabsWindow.getSkillElementPrefab.transform);
			element.gameObject.SetActive(false);

			if(element.UpdateFriendly(instanceID, skillIndex) == true)
				directionElements.Add(element);
		}
	}
	private void OnDungeonClear(int dungeonID, bool isFirstClear)
	{
		// The notification needs all of these: a first clear, adventure mode, the dungeon marked
		// cleared, a region miNo above this dungeon's, a next dungeon on the route, and that
		// dungeon's miNo above this one's.
		if(isFirstClear == false)
			return;

		DungeonData dungeoncNode = DungeonDataManager.GetData(dungeonID);
		RegionData regionNode = RegionDataManager.GetData(dungeoncNode.regionId);
		if(regionNode == null)
			return;

		GameStageType gameStageType = GameRule.GetGameStageTypeFromRegionId(regionNode.regionId);
		if(gameStageType != GameStageType.AdventureMode)
			return;

		if(DungeonManager.instance.isClearDungeon(dungeonID, false) == false)
			return;

		if(regionNode.miNo <= dungeoncNode.miNo)
			return;

		RouteData nextDungeonRouteNode = RouteDataManager.GetRouteAtDungeonId(dungeonID);
		if(nextDungeonRouteNode == null)
			return;

		if(nextDungeonRouteNode.nextdgId == -1)
			return;

		DungeonData nextDungeonNode = DungeonDataManager.GetData(nextDungeonRouteNode.nextdgId);
		if(nextDungeonNode == null)
			return;

		if(nextDungeonNode.miNo <= dungeoncNode.miNo)
			return;

		DungeonMissionType missionType = GameRule.GetDungeonMissionType(nextDungeonRouteNode.nextdgId);
		// The message combines the region name with the mission type of the next dungeon on the
		// route.
		string message = string.Format(StringTableManager.GetString(UIText.OpenMissionDesc), regionNode.regionName, StringTableManager.GetString(missionType));
		SystemNotificationManager.instance.Enqueue(StringTableManager.GetString(UIText.OpenChallengeTitle), message, SystemNotificationIcon.Mission);
		SystemNotificationManager.instance.Notify();
	}

	private void OnUpdateExpedition (ExpeditionEvent expeditionEvent, long param)
	{
		if(expeditionEvent != ExpeditionEvent.DiscoverArtifact)
			return;

		// The artifact type is read from the reward ExpeditionManager holds at the moment the
		// event arrives.
		ExpeditionServerReward expeditionReward = ExpeditionManager.instance.expeditionServerReward;

		WidgetGUIPrefabs prefabsWindow = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		ExpeditionArtifactDirectElement directElement = UnityEngine.Object.Instantiate(prefabsWindow.getExpeditionArtifactElement) as ExpeditionArtifactDirectElement;
		UtilFunc.SetTransform(directElement.gameObject, this.transform, prefabsWindow.getExpeditionArtifactElement.transform);
		directElement.gameObject.SetActive(false);
		directElement.SetArtifaceType(expeditionReward.expeditionArtifactType);
		directionElements.Add(directElement);
	}

  #endregion
};
