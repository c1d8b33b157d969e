/*
 * Draws one row of the guild raid character list for a single Character: a portrait, HP and MP
 * bars with current values, and up to eight buff/debuff icons. UpdateDisplay stores the character
 * and then refreshes the portrait, HP/MP and status effects, in that order. Portrait and buff icon
 * objects are created lazily from WidgetGUIPrefabs, reused on later calls, and destroyed with the
 * row. A click raises OnSelectGuildRaidCharacterInfoEvent with the current character, unless there
 * is none or it has dropped out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuildRaidCharacterInfoElement : cUIScrollListBase
{
	public delegate void	OnSelectGuildRaidCharacterInfoHandler(Character character);
	public event OnSelectGuildRaidCharacterInfoHandler OnSelectGuildRaidCharacterInfoEvent;

	/// <summary>
	/// Every slider in this array is set to the same HP ratio.
	/// </summary>
	[SerializeField]private UISlider[] uiHPs;
	[SerializeField]private UISlider uiMP;
	[SerializeField]private UILabel uiHPText;
	[SerializeField]private UILabel uiMPText;
	[SerializeField]private SpriteOnOff uiCampType; //캐릭터 타입에 따라 이펙트 이미지가 달라진다
	[SerializeField]private GameObject uiCraetureIconParent;
	[SerializeField]private GameObject uiButtonIconParent;

	/// <summary>
	/// Both portraits are created once under uiCraetureIconParent, and character type decides which
	/// of them is shown.
	/// </summary>
	private PortraitIconAsPlayer playerIcon;
	private PortraitIconAsMonster monsterIcon;

	private Character currentCharacter;

	/// <summary>
	/// Grows on demand and is never shrunk; icons that are not needed are only deactivated.
	/// </summary>
	private List<BuffDebuffIcon> buffDebuffList=new List<BuffDebuffIcon>();

	/// <summary>
	/// Horizontal spacing of buff icons: icon i sits at x = 33.5 * i, so icon 3 is at 100.5.
	/// </summary>
	private Vector2 gapPosition=new Vector2(33.5f,0f);


	private void Awake()
	{
	}

	private void OnEnable()
	{
		UIEventListener.Get(gameObject).onClick += OnSelectButtonsPressed;
	}

	private void OnDisable()
	{
		if(gameObject != null)
		{
			UIEventListener.Get(gameObject).onClick -= OnSelectButtonsPressed;
		}
	}

	private void Start()
	{
	}

	private void OnDestroy()
	{
		if(playerIcon != null)
		{
			UtilFunc.Destroy(playerIcon.gameObject);
		}

		if(monsterIcon != null)
		{
			UtilFunc.Destroy(monsterIcon.gameObject);
		}
		
		for(int i=0;i<buffDebuffList.Count;++i)
		{
			if(buffDebuffList[i] != null)
			{
				UtilFunc.Destroy(buffDebuffList[i].gameObject);
			}
		}
	}

	public void	UpdateDisplay(Character character)
	{
		currentCharacter = character;

		IconUpdate();

		UpdateHPMP();

		UpdateStatusEffect();
	}

	private void	IconUpdate()
	{
		WidgetGUIPrefabs widgetGUIPrefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		
		if(playerIcon == null)
		{
			PortraitIconAsPlayer prefab = widgetGUIPrefab.playerIconPrefab;
			playerIcon = (GameObject.Instantiate(prefab) as PortraitIconAsPlayer);
			
			UtilFunc.SetTransform( playerIcon.gameObject, uiCraetureIconParent.transform, prefab.transform);
			
			playerIcon.transform.localPosition = Vector3.zero;
			playerIcon.BoxColliderOnOFF(false);
		}
		
		if(monsterIcon == null)
		{
			PortraitIconAsMonster prefab = widgetGUIPrefab.monsterIconPrefab;
			monsterIcon = (GameObject.Instantiate(prefab) as PortraitIconAsMonster);
			
			UtilFunc.SetTransform( monsterIcon.gameObject, uiCraetureIconParent.transform, prefab.transform);
			
			monsterIcon.transform.localPosition = Vector3.zero;
			monsterIcon.BoxColliderOnOFF(false);
		}
		
		// Both portraits start hidden. A null or dropped-out character, or a monster with no
		// monster or creature table data, therefore ends with no portrait shown.
		playerIcon.gameObject.SetActive(false);
		monsterIcon.gameObject.SetActive(false);


		if(currentCharacter == null) return;
		if(currentCharacter.DropOut) return;

		// All three player-side types, including tutorial and nightmare NPC players, use the
		// player portrait.
		if(currentCharacter.characterType == CharacterType.Player ||
		   currentCharacter.characterType == CharacterType.TutorialPlayer ||
		   currentCharacter.characterType == CharacterType.NightmareNPCPlayer)
		{
			CreatureData data = CreatureDataManager.GetData(currentCharacter.data.id);
			InventoryCreatureData inventoryData = null;
			// When this character is the tag manager's mercenary (matched by instance id), that
			// mercenary's inventory data is shown. Otherwise the character's own data is used if
			// it is inventory data.
			if(BattleManager.instance.tagManager.mercenaryCreatureData != null
			   && BattleManager.instance.tagManager.mercenaryCreatureData.instanceId == currentCharacter.instanceID)
			{
				inventoryData = BattleManager.instance.tagManager.mercenaryCreatureData;
			}
			else
			{
				inventoryData = currentCharacter.data as InventoryCreatureData;
			}

			if(inventoryData != null)
			{
				playerIcon.UpdateDisplay(inventoryData);
			}
			else
			{
				// Without inventory data, the portrait is drawn from table data at level 1 and the
				// gene display is hidden.
				playerIcon.UpdateDisplay(data,1);
				playerIcon.HideGene();
			}
			
			playerIcon.gameObject.SetActive(true);
			monsterIcon.gameObject.SetActive(false);
		}
		else if(currentCharacter.characterType == CharacterType.Monster)
		{
			MonsterData monsterData = MonsterDataManager.GetData(currentCharacter.data.id);
			if(monsterData == null)	return;
			
			CreatureData data = CreatureDataManager.GetData(monsterData.creatureid);
			if(data == null) return;
			
			// The container is built only to get the level shown on the monster portrait.
			CreatureDataContainer container = new CreatureDataContainer(currentCharacter, data, LordType.Monster, monsterData);
			
			monsterIcon.UpdateDisplay(monsterData);
			monsterIcon.UpdateDisplayAtLevel(container.level);
			
			monsterIcon.gameObject.SetActive(true);
			playerIcon.gameObject.SetActive(false);
		}
	}

	private void	UpdateHPMP()
	{
		if(currentCharacter.characterType == CharacterType.Player ||
		   currentCharacter.characterType == CharacterType.TutorialPlayer ||
		   currentCharacter.characterType == CharacterType.NightmareNPCPlayer)
		{
			// The camp effect is On for player-side types and Off for monsters; any other type
			// keeps the previous state.
			uiCampType.state = ButtonState.On;
		}
		else if(currentCharacter.characterType == CharacterType.Monster)
		{
			uiCampType.state = ButtonState.Off;
		}


		int currentHp = currentCharacter.stats.hp;
		int maxHp = currentCharacter.stats.maxHp;
		
		int currentMp = currentCharacter.stats.mp;
		int maxMp = currentCharacter.stats.maxMp;
		
		// Bar fill ratios: 300 hp of a 1200 maxHp gives 0.25.
		float hpPer = (float)currentHp / (float)maxHp;
		float mpPer = (float)currentMp / (float)maxMp; 

		string strCurHp = string.Format(StringTableManager.GetString(UIText.StatInteger), currentHp);
		string strCurMp = string.Format(StringTableManager.GetString(UIText.StatInteger), currentMp); 

		for(int i=0;i < uiHPs.Length; ++i)
		{
			uiHPs[i].value = hpPer; 
		}

		uiHPText.text = strCurHp;

		uiMP.value = mpPer;
		uiMPText.text = strCurMp; 
	}

	private void UpdateStatusEffect()
	{
		// Every cached icon is hidden first, so a reused row showing a character with fewer
		// effects keeps no stale icons.
		for(int i=0;i<buffDebuffList.Count;++i)
			buffDebuffList[i].gameObject.SetActive(false);

		if(currentCharacter == null) return;
		if(currentCharacter.DropOut) return;
		
		int buffCount = BuffDebuffIconManager.GetBuffTotalCount(currentCharacter);
		if(buffCount == 0) return;

		int buffIndex = 0;
		int debuffIndex = 0;
		bool isPlayer;
		bool isMonster;

		int	otherIndex = 0;
		for(int i = 0; i < buffCount ; i++)
		{
			// No more than eight icons are shown, even when buffCount is higher.
			if(i >= 8) break;

			BuffDebuffIcon effect = null;

			// A new icon is created only when the cache has fewer than i + 1 entries; with three
			// cached icons, i = 3 creates the fourth.
			if(buffDebuffList.Count < i + 1)
			{
				effect = CreateOneBuffIcon();
			}
			else
			{
				effect = buffDebuffList[i];
			}

			// ShowBuffIcon gets the running count of each kind and reports through
			// isPlayer/isMonster which kind this icon was, so only the matching counter advances
			// for the next icon.
			BuffDebuffIconManager.ShowBuffIcon(currentCharacter, effect, otherIndex, buffIndex, debuffIndex, out isPlayer, out isMonster);
			if(isPlayer)
			{
				buffIndex++;
			}
			else if(isMonster)
			{
				debuffIndex++;
			}
			else
			{
				otherIndex++;
			}

			effect.gameObject.SetActive(true);
		}

		Vector3 pos = Vector3.zero;
		
		// Every cached icon is laid out left to right, hidden ones included.
		for (int i = 0; i < buffDebuffList.Count; i++)
		{
			pos.x = gapPosition.x * i;
			buffDebuffList[i].transform.localPosition = pos;
		}
	}

	private BuffDebuffIcon CreateOneBuffIcon()
	{
		WidgetGUIPrefabs widgetGUIPrefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		BuffDebuffIcon prefab = widgetGUIPrefab.buffDebuffGUIPrefab;
		Vector3 localScale = Vector3.zero;
		
		BuffDebuffIcon buff = GameObject.Instantiate(prefab) as BuffDebuffIcon;
		UtilFunc.SetTransform(buff.gameObject, uiButtonIconParent.transform, prefab.transform);

		// The icon's BoxCollider, if it has one, is disabled, just as the portraits' colliders are
		// switched off.
		BoxCollider	buffIt = buff.GetComponent<BoxCollider>();
		if( buffIt != null )
		{
			buffIt.enabled = false;
		}

		buffDebuffList.Add(buff);
		
		return buff;
	}

	private void	OnSelectButtonsPressed(GameObject go)
	{
		if(currentCharacter == null) return;
		if(currentCharacter.DropOut) return;
		
        // The event is copied to a local before the null check, so the delegate that gets invoked
        // is the one that was checked.
        var handler = OnSelectGuildRaidCharacterInfoEvent;
        if (handler != null)
        {
			handler(currentCharacter);
        }
	}
}
