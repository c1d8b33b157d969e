/*
 * Shows one reward in a slot and reports taps on it. Every ShowIconAs method goes through
 * ShowIcon, which keeps or replaces the single portrait child, and SetReward, which records the
 * kind, id, instance id and name. The skill methods instead hide that child and show the skill
 * sprite. A tap on the child reaches OnSelectIcon, which opens a detail popup when
 * isEnableDetailPopup is set and then raises OnSelectedEvent with the recorded values.
 */
using UnityEngine;

/// <summary>
/// One reward shown as an icon: it puts the portrait icon that fits the reward's kind (item, cost,
/// hero, monster, equipment, rune, costume, gacha, ticket) under itself, or a skill icon, with the
/// reward's name; a tap reports the reward and, when enabled, opens its detail popup.
/// </summary>
public class RewardIcon : MonoBehaviour
{
	/// <summary>
	/// Gets the values recorded by the last show call. instanceID is -1 unless an instance was
	/// passed, and for a hero skill it holds the slot index.
	/// </summary>
	public delegate void OnSelectedHandler(RewardType type, int dataID, long instanceID);

	public event OnSelectedHandler OnSelectedEvent;

	[SerializeField]
	private Transform uiIconParent;
	[SerializeField]
	private UILabel uiNameLabel;
	[SerializeField]
	private UISprite uiSkillIcon;
	[SerializeField]
	private UILabel uiSkillLevelLabel;
	[SerializeField]
	private GameObject _backgroundImage;

	/// <summary>
	/// Opens the reward's detail popup on a tap.
	/// </summary>
	public bool isEnableDetailPopup;

	/// <summary>
	/// Defaults before any show call; each show call overwrites all three.
	/// </summary>
	private RewardType rewardType = RewardType.None;
	private int dataID = -1;
	private long instanceID = -1;

	/// <summary>
	/// The portrait icon shown now; its kind follows the last ShowIconAs call.
	/// </summary>
	public PortraitIconBase uiRewardIcon { get; private set; }

	/// <summary>
	/// Null until the first show call and never null after it, because SetReward turns a null name
	/// into an empty string.
	/// </summary>
	public string curRewardName { get; private set; }

	/// <summary>
	/// The mark over an icon whose reward has been taken.
	/// </summary>
	public GameObject backgroundImage
	{
		get { return _backgroundImage; }
	}

	private void OnDestroy()
	{
		if (uiRewardIcon != null)
			uiRewardIcon.OnSelectPortraitEvent -= OnSelectIcon;
	}

	#region Icons

	/// <summary>
	/// The icon of the prefab's kind: the one shown is kept if it is of that kind, otherwise it is
	/// replaced by a new one from the prefab.
	/// </summary>
	private T ShowIcon<T>(T prefab, RewardType type, int id, long instanceId, string name, bool isShowName) where T : PortraitIconBase
	{
		// The cast gives null when nothing is shown or the shown icon is not a T. The exact
		// GetType comparison also replaces a T whose class differs from the prefab's, such as a
		// subclass.
		T icon = uiRewardIcon as T;
		if (icon == null || icon.GetType() != prefab.GetType())
		{
			if (uiRewardIcon != null)
				Destroy(uiRewardIcon.gameObject);

			icon = Instantiate(prefab) as T;
			UtilFunc.SetTransform(icon.gameObject, uiIconParent != null ? uiIconParent : transform, prefab.transform);
			// Subscribed only when a child is created, so a reused child never gets the handler
			// twice.
			icon.OnSelectPortraitEvent += OnSelectIcon;
			uiRewardIcon = icon;
		}
		// Reactivates a child that a skill call may have hidden, and hides the skill sprite that
		// call showed.
		icon.gameObject.SetActive(true);
		if (uiSkillIcon != null)
			uiSkillIcon.gameObject.SetActive(false);

		SetReward(type, id, instanceId, name, isShowName);
		return icon;
	}

	private void SetReward(RewardType type, int id, long instanceId, string name, bool isShowName)
	{
		rewardType = type;
		dataID = id;
		instanceID = instanceId;
		curRewardName = name ?? string.Empty;
		if (uiNameLabel != null)
		{
			uiNameLabel.text = curRewardName;
			// The label is hidden for an empty name even when isShowName is true. For example, a
			// hero id with no data shows no label.
			uiNameLabel.gameObject.SetActive(isShowName && !string.IsNullOrEmpty(curRewardName));
		}
	}

	private static WidgetGUIPrefabs widgets
	{
		get { return GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs; }
	}

	private static void ShowBackgrounds(PortraitIconBase icon, bool isGoodsBackground, bool isBigBackground)
	{
		icon.ShowGoodsBackground(isGoodsBackground);
		icon.ShowBigBackground(isBigBackground);
	}

	/// <summary>
	/// The recorded id is the RewardType's own numeric value, and the name is the string
	/// SpriteManager.GetRewardType gives for the type.
	/// </summary>
	public void ShowIconAsCost(RewardType type, int count, bool isCountActive, bool isShowName = false, bool isShowFrame = false,
		bool isGoodsBackground = false, bool isBigBackground = false, bool isNew = false)
	{
		PortraitIconAsItem icon = ShowIcon(widgets.itemIconPrefab, type, (int)type, -1, SpriteManager.GetRewardType(type), isShowName);
		icon.UpdateDisplay(type, count, isCountActive);
		icon.ShowFrame(isShowFrame);
		ShowBackgrounds(icon, isGoodsBackground, isBigBackground);
		icon.UpdateDisplayAtNew(isNew);
	}

	public void ShowIconAsItem(Item item, int count, bool isCountActive, bool isShowName = false, bool isShowFrame = false,
		bool isGoodsBackground = false, bool isBigBackground = false)
	{
		// A null item records id -1 and an empty name, and UpdateDisplay is still called with the
		// null item.
		PortraitIconAsItem icon = ShowIcon(widgets.itemIconPrefab, RewardType.Item, item == null ? -1 : item.itemid, -1, item == null ? null : item.name, isShowName);
		icon.UpdateDisplay(item, count, isCountActive);
		icon.ShowFrame(isShowFrame);
		ShowBackgrounds(icon, isGoodsBackground, isBigBackground);
	}

	public void ShowIconAsTicketData(TicketData ticket, bool isShowName)
	{
		PortraitIconAsItem icon = ShowIcon(widgets.itemIconPrefab, RewardType.Item, ticket == null ? -1 : ticket.id, -1, ticket == null ? null : ticket.name, isShowName);
		icon.UpdateDisplay(ticket);
	}

	public void ShowIconAsGacha(RewardType type, int shopId, int count, bool isCountActive = true, bool isShowName = false)
	{
		ShopData shopData = ShopDataManager.GetData(shopId);
		PortraitIconAsGacha icon = ShowIcon(widgets.gachaIconPrefab, type, shopId, -1, SpriteManager.GetRewardType(type), isShowName);
		// When no shop entry has this id, the icon falls back to showing the type with the count;
		// the count is used only in that case.
		if (shopData != null)
			icon.UpdateDisplay(shopData, isCountActive);
		else
			icon.UpdateDisplay(type, count, isCountActive);
	}

	/// <summary>
	/// isShowName is fixed to false, so the name label stays hidden for costumes.
	/// </summary>
	public void ShowIconAsCostume(CostumeData costumeData)
	{
		PortraitIconAsConstume icon = ShowIcon(widgets.constumeIconPrefab, RewardType.Costume, costumeData == null ? -1 : costumeData.costumeNumber, -1,
			costumeData == null ? null : costumeData.costumeName, false);
		icon.UpdateDisplay(costumeData);
	}

	public void ShowIconAsGene(GeneData geneData, int count, bool isCountActive)
	{
		// The gene id is looked up as a creature id to name the reward; the name label stays
		// hidden.
		CreatureData creature = geneData == null ? null : CreatureDataManager.GetData(geneData.geneID);
		PortraitIconAsPlayer icon = ShowIcon(widgets.playerIconPrefab, RewardType.Gene, geneData == null ? -1 : geneData.geneID, -1,
			creature == null ? null : creature.name, false);
		icon.UpdateDisplay(geneData, isCountActive, false);
		icon.SetGeneCount(count);
	}

	public void ShowIconAsCreatue(int creatureId, bool isShowName, long instanceId = -1, bool isEnableDetail = false)
	{
		CreatureData creature = CreatureDataManager.GetData(creatureId);
		PortraitIconAsPlayer icon = ShowIcon(widgets.playerIconPrefab, RewardType.Creature, creatureId, instanceId, creature == null ? null : creature.name, isShowName);
		icon.UpdateDisplay(creature);
		// The creature, monster, equipment and rune calls overwrite isEnableDetailPopup, which is
		// false by default. The other show calls keep the earlier value.
		isEnableDetailPopup = isEnableDetail;
	}

	public void ShowIconAsMonster(int monsterId, bool isShowName, long instanceId = -1, int level = -1, bool isEnableDetail = false)
	{
		MonsterData monster = MonsterDataManager.GetData(monsterId);
		CreatureData creature = monster == null ? null : CreatureDataManager.GetData(monster.creatureid);
		PortraitIconAsMonster icon = ShowIcon(widgets.monsterIconPrefab, RewardType.Monster, monsterId, instanceId, creature == null ? null : creature.name, isShowName);

		// An owned monster is looked up only for an instance id of 0 or more. If the inventory has
		// no such entry, the table data is shown instead.
		InventoryMonsterData owned = instanceId >= 0 ? InventoryMonsterManager.instance.GetItem(instanceId) : null;
		if (owned != null)
			icon.UpdateDisplay(owned);
		else
			icon.UpdateDisplay(monster);
		// A level above zero is applied after the data display; otherwise the level is left as
		// that display set it.
		if (level > 0)
			icon.UpdateDisplayAtLevel(level);
		isEnableDetailPopup = isEnableDetail;
	}

	public void ShowIconAsEquipment(int equipId, bool isShowName, long instanceId = -1, bool isShowFrame = false, bool isEnableDetail = false)
	{
		EquipTable equip = EquipTableManager.GetData(equipId);
		PortraitIconAsEquip icon = ShowIcon(widgets.equipIconPrefab, RewardType.Equipment, equipId, instanceId, equip == null ? null : equip.equipName, isShowName);

		// Uses the same owned-first lookup as monsters: the inventory entry for an instance id of
		// 0 or more, otherwise the table row.
		InventoryEquipmentData owned = instanceId >= 0 ? InventoryEquipmentManager.instance.GetItem(instanceId) : null;
		if (owned != null)
			icon.UpdateDisplay(owned);
		else
			icon.UpdateDisplay(equip);
		icon.ShowFrame(isShowFrame);
		isEnableDetailPopup = isEnableDetail;
	}

	public void ShowIconAsRune(int runeId, bool isShowName, long instanceId = -1, bool isShowFrame = false, bool isEnableDetail = false)
	{
		RuneTable rune = RuneTableManager.GetData(runeId);
		PortraitIconAsRune icon = ShowIcon(widgets.RuneIconPrefab, RewardType.Rune, runeId, instanceId, rune == null ? null : rune.runeName, isShowName);

		InventoryRuneData owned = instanceId >= 0 ? InventoryRuneManager.instance.GetItem(instanceId) : null;
		if (owned != null)
			icon.UpdateDisplay(owned);
		else
			icon.UpdateDisplay(rune);
		icon.ShowFrame(isShowFrame);
		isEnableDetailPopup = isEnableDetail;
	}

	/// <summary>
	/// A reward row of the post-slave table: its type, its id (written in hex) and its count.
	/// </summary>
	public void UpdateDisplayAtReward(PostSlaveReward reward, bool isShowName, bool isCountActive)
	{
		RewardType type = (RewardType)reward.type;
		// itemValue01 is converted to its decimal text, which DataFunc.ConvertHexU32 turns into
		// the data id.
		int id = DataFunc.ConvertHexU32(reward.itemValue01.ToString());
		// Only gene, item, gacha and cost rewards use this count; the others ignore it.
		int count = reward.itemValue02;
		// No case here enables the detail popup, because the creature, monster, equipment and rune
		// calls get their default of false.
		switch (type)
		{
			case RewardType.Creature: ShowIconAsCreatue(id, isShowName); break;
			case RewardType.Monster: ShowIconAsMonster(id, isShowName); break;
			case RewardType.Equipment: ShowIconAsEquipment(id, isShowName); break;
			case RewardType.Rune: ShowIconAsRune(id, isShowName); break;
			case RewardType.Costume: ShowIconAsCostume(CostumeDataManager.GetData(id)); break;
			case RewardType.Gene: ShowIconAsGene(GeneDataManager.instance.GetGeneData(id), count, isCountActive); break;
			case RewardType.Item: ShowIconAsItem(ItemManager.GetItem(id), count, isCountActive, isShowName); break;
			case RewardType.Gacha: ShowIconAsGacha(type, id, count, isCountActive, isShowName); break;
			default: ShowIconAsCost(type, count, isCountActive, isShowName); break;
		}
	}

	/// <summary>
	/// Hides the portrait child rather than destroying it, so a later ShowIconAs call of the same
	/// kind reuses it.
	/// </summary>
	private void ShowSkillIcon(UIAtlas atlas, string spriteName, RewardType type, int id, long index, string name, bool isShowName)
	{
		if (uiRewardIcon != null)
			uiRewardIcon.gameObject.SetActive(false);

		uiSkillIcon.atlas = atlas;
		uiSkillIcon.spriteName = spriteName;
		uiSkillIcon.gameObject.SetActive(true);
		SetReward(type, id, index, name, isShowName);
	}

	/// <summary>
	/// A hero's skill at its slot index; a level above zero shows on the icon.
	/// </summary>
	public void UpdateDisplayAtCreatureSkill(SkillData data, int index, int level, bool isShowName)
	{
		// Awakening skills take their atlas from the player-icon atlas by icon name; other skills
		// use the atlas named for their skill icon.
		UIAtlas atlas = data.IsAwakeningSkill
			? AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, data.iconName)
			: AtlasManager.GetAtlasSelf(AtlasManager.GetAtlasAsSkillIconName(data.iconName));
		// Recorded as RewardType.None, with the slot index stored in the instance id field.
		ShowSkillIcon(atlas, data.iconName, RewardType.None, data.skillId, index, data.skillName, isShowName);

		if (uiSkillLevelLabel != null)
		{
			uiSkillLevelLabel.text = level > 0 ? level.ToString() : string.Empty;
			uiSkillLevelLabel.gameObject.SetActive(level > 0);
		}
	}

	public void UpdateDisplayAtLordSkill(int lordSkillId, bool isShowName)
	{
		ActiveData data = ActiveDataManager.GetData(lordSkillId);
		// Lord skills are recorded with instance id -1, and the level label is hidden for them.
		ShowSkillIcon(AtlasManager.GetAtlasSelf(AtlasType.LordSkillIcon), data.iconString, RewardType.LordSkill, lordSkillId, -1, data.name, isShowName);
		if (uiSkillLevelLabel != null)
			uiSkillLevelLabel.gameObject.SetActive(false);
	}

	public void ClearIllust()
	{
		if (uiRewardIcon != null)
			uiRewardIcon.ClearIllust();
		if (uiSkillIcon != null)
		{
			uiSkillIcon.atlas = null;
			uiSkillIcon.spriteName = string.Empty;
		}
	}

	#endregion

	public void ShowBackgroundImage(bool isShow)
	{
		if (_backgroundImage != null)
			_backgroundImage.SetActive(isShow);
	}

	/// <summary>
	/// Shows the icon (when asked) with a UI effect played on it.
	/// </summary>
	public void ShowIconWithEffect(EffectId effectId, bool isActiveIcon = true, bool isRenderQueue = true, bool isPlaySound = true)
	{
		if (isActiveIcon)
			gameObject.SetActive(true);
		EffectManager.PlayUIEffect(effectId, gameObject, isRenderQueue, isPlaySound);
	}

	/// <summary>
	/// Drags on the icon scroll the list it sits in.
	/// </summary>
	public void SetScrollParent(UIScrollView scrollView)
	{
		// Only the current child gets the drag component. Call this after a ShowIconAs call, and
		// again after one that replaced the child with another class.
		if (uiRewardIcon == null)
			return;

		UIDragScrollView drag = uiRewardIcon.GetComponent<UIDragScrollView>();
		if (drag == null)
			drag = uiRewardIcon.gameObject.AddComponent<UIDragScrollView>();
		drag.scrollView = scrollView;
	}

	private void OnSelectIcon(PortraitIconBase icon)
	{
		// The popup and the event both use the values recorded by the last show call, not the icon
		// argument.
		if (isEnableDetailPopup)
			OpenDetailPopup();

		if (OnSelectedEvent != null)
			OnSelectedEvent(rewardType, dataID, instanceID);
	}

	private void OpenDetailPopup()
	{
		// Equipment and monsters open their own info windows. Every other kind, including items
		// and heroes, goes to RewardDetailPopup.
		switch (rewardType)
		{
			case RewardType.Equipment:
			{
				EquipTable equip = EquipTableManager.GetData(dataID);
				if (equip == null)
					return;
				EquipmentInfoPopupGUI popup = GUIManager.instance.OpenAndReturnWindow(WindowType.EquipmenInfoPopup) as EquipmentInfoPopupGUI;
				popup.UpdateDisplay(equip, false);
				break;
			}
			case RewardType.Monster:
			{
				MonsterDetailPopup popup = GUIManager.instance.OpenAndReturnWindow(WindowType.MonsterDetailPopup) as MonsterDetailPopup;
				popup.UpdateDisplayAsCreatureDataID(InventorySelectModeType.Ingredient, dataID, 1);
				break;
			}
			default:
			{
				// The popup is created through the event generator first and then fetched; its
				// UpdateDisplay opens it.
				EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.RewardDetailPopup);
				RewardDetailPopup popup = GUIManager.instance.GetWindow(WindowType.RewardDetailPopup) as RewardDetailPopup;
				popup.UpdateDisplay(rewardType, dataID);
				break;
			}
		}
	}
}
