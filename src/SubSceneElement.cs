/*
 * One row of a scrolling sub-scenario list. UpdateSubScenario stores the SubSceneData, then fills
 * the number, title, up to four requirement icons, reward, reward buttons, new badge and state,
 * and shows the row. SubScenarioReward sets isNoneReward before SubScenarioRewardIsGet reads it,
 * so that call order must be kept. SetDragParent stores a scroll view that the buttons and the
 * reward icon forward drags to. Clicks are checked against SubScenarioClearManager before they
 * raise the enter or reward event with the stored data.
 */
using UnityEngine;


// 서브 시나리오 엘리먼트 GUI
public class SubSceneElement : cUIScrollListBase
{
	// 서브 시나리오 입장 핸들러
	public delegate void OnSubScenarioEnterHandler(SubSceneData data);
	public event OnSubScenarioEnterHandler OnSubScenarioEnterEvent;

	// 서브 시나리오 보상 요청 핸들러
	public delegate void OnSubScenarioRewardPrssedHandler(SubSceneData data);
	public event OnSubScenarioRewardPrssedHandler OnSubScenarioRewardPrssedEvent;

	[SerializeField] private UILabel uiSubNo;
	[SerializeField] private UILabel uiSubTitle;
	[SerializeField] private UILabel uiSubDungeon;
	/// <summary>
	/// Parallel to uiCreatureIconBackgrounds; SubScenarioNeedCreatures reads indexes 0 to 3 of
	/// both, so each needs four entries.
	/// </summary>
	[SerializeField] private UISprite[] uiCreatureIcons = new UISprite[4];
	[SerializeField] private SpriteOnOff[] uiCreatureIconBackgrounds = new SpriteOnOff[4];
	[SerializeField] private RewardIcon uiRewardIcon;
	[SerializeField] private GameObject uiNew;
	[SerializeField] private SpriteOnOff uiSubScenarioState;
	[SerializeField] private UILabel uiRewardValue;
	[SerializeField] private GameObject uiRewardBackground;
	[SerializeField] private Color[] uiIconOnOFFColors = new Color[2];
	[SerializeField] private UILabel uiClearTitle;
	[SerializeField] private Color[] uiSubScenarioTitleColors = new Color[2];
	[SerializeField] private UIButton uiEnterButton;
	[SerializeField] private UIButton uiEnterButtonOff;
	[SerializeField] private UIButton uiRewardButton;
	[SerializeField] private UIButton uiReEnterButton;

	/// <summary>
	/// Null until UpdateSubScenario runs; the click handlers pass this value to their checks and
	/// events.
	/// </summary>
	[HideInInspector] public SubSceneData subData = null;

	/// <summary>
	/// Written by SubScenarioReward and read by SubScenarioRewardIsGet.
	/// </summary>
	private bool isNoneReward = false;

	/// <summary>
	/// Null until SetDragParent is called; SubScenarioReward passes it to the reward icon.
	/// </summary>
	private UIScrollView scrollParent = null;

	public GameObject uiEnterButtonObj
	{
		get { return uiEnterButton.gameObject; }
	}

	public GameObject uiRewardButtonObj
	{
		get { return uiRewardButton.gameObject; }
	}


	#region MonoBehaviour functions

	private void Awake()
	{
		// The enter and re-enter buttons share one handler, so both raise OnSubScenarioEnterEvent
		// after the same entry check.
		UIEventListener.Get(uiEnterButton.gameObject).onClick += OnSubScenarioElementPressed;
		UIEventListener.Get(uiRewardButton.gameObject).onClick += OnSubScenarioRewardPressed;
		UIEventListener.Get(uiReEnterButton.gameObject).onClick += OnSubScenarioElementPressed;
		// The disabled-looking enter button only plays a cancel sound.
		UIEventListener.Get(uiEnterButtonOff.gameObject).onClick += OnEnterButtonOffClick;
	}

	private void OnEnable()
	{

	}

	private void OnDisable()
	{
		// Clears each icon's atlas; SubScenarioNeedCreatures assigns it again for every costume,
		// awakening or creature slot it shows.
		for (int i = 0; i < uiCreatureIcons.Length; ++i)
		{
			if (uiCreatureIcons[i] != null)
			{
				uiCreatureIcons[i].atlas = null;
			}
		}
	}

	private void Start()
	{
		// The enter and off buttons use the same caption, so only their look tells them apart.
		uiEnterButton.titleText       = StringTableManager.GetString(UIText.SubScenaioStoryView);
		uiEnterButtonOff.titleText    = StringTableManager.GetString(UIText.SubScenaioStoryView);
		uiRewardButton.titleText      = StringTableManager.GetString(UIText.GetRewardRecieve);
		uiReEnterButton.titleText     = StringTableManager.GetString(UIText.SubScenaioReView);
		uiClearTitle.text			  = StringTableManager.GetString(UIText.CommonClear);		
	}

	private void OnDestroy()
	{
		if (uiEnterButton != null)
		{
			UIEventListener.Get(uiEnterButton.gameObject).onClick -= OnSubScenarioElementPressed;
		}

		if (uiRewardButton != null)
		{
			UIEventListener.Get(uiRewardButton.gameObject).onClick -= OnSubScenarioRewardPressed;
		}

		if (uiReEnterButton != null)
		{
			UIEventListener.Get(uiReEnterButton.gameObject).onClick -= OnSubScenarioElementPressed;
		}

		if (uiEnterButtonOff != null)
		{
			UIEventListener.Get(uiEnterButtonOff.gameObject).onClick -= OnEnterButtonOffClick;
		}
	}

	#endregion

	// Drag Event를 보낼 부모 Scroll View를 등록함.
	public void SetDragParent(UIScrollView scrollParent)
	{
		this.scrollParent = scrollParent;
		// Every button needs a UIDragScrollView component, so drags that start on a button still
		// scroll the list.
		uiEnterButton.GetComponent<UIDragScrollView>().scrollView = scrollParent;
		uiEnterButtonOff.GetComponent<UIDragScrollView>().scrollView = scrollParent;
		uiRewardButton.GetComponent<UIDragScrollView>().scrollView = scrollParent;
		uiReEnterButton.GetComponent<UIDragScrollView>().scrollView = scrollParent;
	}

	#region WideList

	// 서브 시나리오 업데이트
	public void UpdateSubScenario(SubSceneData data)
	{
		// Every helper below reads this field. Example: a num of 7 is shown as "007", while 1234
		// stays "1234".
		subData = data;

		// 서브 시나리오 번호
		uiSubNo.text = string.Format("{0:D3}", subData.num);
		// 서브 시나리오 타이틀.
		uiSubTitle.text = subData.subsceneDesc;
		// 서브 시나리오에서 사용하는 스테이지  
		uiSubDungeon.text = string.Empty;

		// 서브 시나리오 필요 크리쳐 목록.
		SubScenarioNeedCreatures();

		// 서브 시나리오 보상 정보
		SubScenarioReward();

		// 서브 시나리오 보상 획득 정보
		SubScenarioRewardIsGet();

		// 서브 시나리오 신규 여부
		SubScenarioIsNew();

		// 서브 시나리오 입장 & 클리어 정보.
		SubScenarioState();

		// The row is shown only after all its fields are filled.
		gameObject.SetActive(true);
	}

	// 서브 시나리오 필요 크리쳐 목록.
	private void SubScenarioNeedCreatures()
	{
		// Checks slots 0 to 3 in turn. A dataId of -1 hides the slot, and the dungeon label,
		// cleared earlier in UpdateSubScenario, is written only by a dungeon slot.
		for (int i = 0; i < 4; ++i)
		{
			int dataId = SubSceneDataManager.GetDataIdAtIndex(subData, i);

			if (dataId == -1)
			{
				uiCreatureIcons[i].gameObject.SetActive(false);
				uiCreatureIconBackgrounds[i].gameObject.SetActive(false);
			}
			else
			{
				uiCreatureIcons[i].gameObject.SetActive(true);
				uiCreatureIconBackgrounds[i].gameObject.SetActive(true);

				//의상, 각성연출, 스테이지, 크리처 순으로 체크를 한다.
				if (SubSceneDataManager.isCostume(subData, i) == SubSceneItemType.Costume)
				{
					// The converted id is used both for the costume table lookup and for the
					// inventory lookup below.
					dataId = DataFunc.ConvertDecToHex(dataId);
					CostumeData costumeData = CostumeDataManager.GetDataWithValue(0, dataId);
					uiCreatureIcons[i].atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, costumeData.costumeIcon);
					uiCreatureIcons[i].spriteName = costumeData.costumeIcon;

					InventoryCostumeData inventoryCostumeData = InventoryCostumeManager.instance.GetItem(dataId);

					if (inventoryCostumeData == null)
					{
						// An unowned costume turns the background off, and an owned one turns it
						// on.
						uiCreatureIconBackgrounds[i].state = ButtonState.Off;
					}
					else
					{
						// 컬러 흑백 처리
						uiCreatureIconBackgrounds[i].state = ButtonState.On;
					}
				}
				else if (SubSceneDataManager.isCostume(subData, i) == SubSceneItemType.Awakening)
				{
					CreatureData creatureData = CreatureDataManager.GetData(dataId);
					// Awakening slots pass 6 to ChangeCreatureSpriteName, while plain creature
					// slots pass 3.
					string newName = GameRule.ChangeCreatureSpriteName(creatureData.creatureIcon, 6);
					uiCreatureIcons[i].atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, newName);
					uiCreatureIcons[i].spriteName = newName;

					InventoryCreatureData inventoryCreatureData = InventoryCreatureManager.instance.GetItemAsSameCreature(dataId);

					// A creature that is owned but below grade 6 still counts as missing for an
					// awakening slot.
					if (inventoryCreatureData == null || inventoryCreatureData.grade < 6)
					{
						uiCreatureIconBackgrounds[i].state = ButtonState.Off;
					}
					else
					{
						// A newly obtained creature gets the None state rather than On.
						if (InventoryCreatureManager.instance.IsContainNewOptain(inventoryCreatureData.dataId) == true)
						{
							uiCreatureIconBackgrounds[i].state = ButtonState.None;
						}
						else
						{
							// 컬러 흑백 처리
							uiCreatureIconBackgrounds[i].state = ButtonState.On;
						}
					}
				}
				else if (SubSceneDataManager.isCostume(subData, i) == SubSceneItemType.Dungeon)
				{
					// A dungeon slot puts the dungeon name in the label and hides its icon; if
					// several slots are dungeons, the last one's name remains.
					DungeonData dungeonData = DungeonDataManager.GetData(dataId);
					uiSubDungeon.text = dungeonData.dgName;
					uiCreatureIcons[i].gameObject.SetActive(false);
					uiCreatureIconBackgrounds[i].gameObject.SetActive(false);
				}
				else
				{
					CreatureData creatureData = CreatureDataManager.GetData(dataId);
					string newName = GameRule.ChangeCreatureSpriteName(creatureData.creatureIcon, 3);
					uiCreatureIcons[i].atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, newName);
					uiCreatureIcons[i].spriteName = newName;

					InventoryCreatureData inventoryCreatureData = InventoryCreatureManager.instance.GetItemAsSameCreature(dataId);

					if (inventoryCreatureData == null)
					{
						uiCreatureIconBackgrounds[i].state = ButtonState.Off;
					}
					else
					{
						if (InventoryCreatureManager.instance.IsContainNewOptain(inventoryCreatureData.dataId) == true)
						{
							uiCreatureIconBackgrounds[i].state = ButtonState.None;
						}
						else
						{
							// 컬러 흑백 처리
							uiCreatureIconBackgrounds[i].state = ButtonState.On;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Fills the reward icon and amount. With no reward it clears the amount and returns early.
	/// </summary>
	private void SubScenarioReward()
	{
		RewardType rewardType;
		int keyData = 0;
		SubSceneDataManager.GetReward(subData, out rewardType, out keyData);

		// isNoneReward is reset on every call, so a reused row does not keep the previous data's
		// value.
		if(rewardType == RewardType.None)
		{
			isNoneReward = true;
		}
		else
		{
			isNoneReward = false;
		}

		if(isNoneReward)
		{
			uiRewardBackground.SetActive(false);
			uiRewardValue.text = string.Empty;
			return;
		}

		// Creature, equipment and monster rewards have their own icon calls; every other reward
		// type is drawn as a cost icon.
		switch(rewardType)
		{
			case RewardType.Creature:
				uiRewardIcon.ShowIconAsCreatue(keyData, true, -1L, true);
				break;

			case RewardType.Equipment:
				uiRewardIcon.ShowIconAsEquipment(keyData, true, -1, true, true);
				break;

			case RewardType.Monster:
				uiRewardIcon.ShowIconAsMonster(keyData, true, -1L, -1, true);
				break;

			default:
				uiRewardIcon.ShowIconAsCost(rewardType, keyData, false, true, true);
				break;
		}
		// Equipment shows no amount. Any other type shows keyData as the amount, so a keyData of
		// 500 displays "500".
		if(rewardType == RewardType.Equipment)
		{
			uiRewardBackground.SetActive(false);
			uiRewardValue.text = string.Empty;
		}
		else
		{
			uiRewardBackground.SetActive(true);
			uiRewardValue.text = string.Format("{0}", keyData);
		}
		// Passes scrollParent, which is still null if SetDragParent was never called.
		uiRewardIcon.SetScrollParent(scrollParent);
	}


	private void SubScenarioIsNew()
	{
		bool isNew = SubScenarioClearManager.instance.IsNewSubScenario(subData);
		uiNew.SetActive(isNew);
	}

	private void SubScenarioState()
	{
		// Clear is checked first, so a cleared scenario shows None even when it could also be
		// entered.
		if (SubScenarioClearManager.instance.IsSubScenarioClear(subData.subsceneId) == true)
		{
			uiSubScenarioState.state = ButtonState.None;

		}
		else if (SubScenarioClearManager.instance.IsEnterSubScnenario(subData) == true)
		{
			uiSubScenarioState.state = ButtonState.On;
		}
		else
		{
			uiSubScenarioState.state = ButtonState.Off;
		}
	}

	/// <summary>
	/// Needs SubScenarioReward to run first, because the early return depends on isNoneReward.
	/// </summary>
	private void SubScenarioRewardIsGet()
	{
		// With no reward, the icon and the reward and re-enter buttons are hidden.
		if(isNoneReward)
		{
			uiRewardIcon.gameObject.SetActive(false);
			uiRewardButton.gameObject.SetActive(false);
			uiReEnterButton.gameObject.SetActive(false);
			return;
		}
		uiRewardIcon.gameObject.SetActive(true);

		// When the reward can be claimed, the reward button shows. When it was already taken,
		// re-enter shows and the icon is hidden. In any other case the reward button shows (a press
		// is refused) and re-enter is hidden.
		if (SubScenarioClearManager.instance.IsGetSubScenarioReward(subData) == true)
		{
			uiRewardButton.gameObject.SetActive(true);	
			uiReEnterButton.gameObject.SetActive(false);		
			
		}
		else if (SubScenarioClearManager.instance.IsSubScenarioGetReward(subData.subsceneId) == true)
		{
			uiRewardButton.gameObject.SetActive(false);	
			uiReEnterButton.gameObject.SetActive(true);
			uiRewardIcon.gameObject.SetActive(false);
		}
		else
		{
			uiRewardButton.gameObject.SetActive(true);
			uiReEnterButton.gameObject.SetActive(false);
		}
	}
	#endregion

	#region Event

	// 서브 시나리오 선택.
	private void OnSubScenarioElementPressed(GameObject go)
	{
		// The OK sound plays before the entry check, so a refused press still plays it.
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Entry is checked again at click time, not taken from the state shown by
		// SubScenarioState.
		if (SubScenarioClearManager.instance.IsEnterSubScnenario(subData) == false)
		{
			//서브 스테이지 입장이 불가능 한 상태이다.
			return;
		}

		if (OnSubScenarioEnterEvent != null)
		{
			OnSubScenarioEnterEvent(subData);
		}

	}

	private void OnSubScenarioRewardPressed(GameObject go)
	{
		//보상을 받을 수 없는 상태이면 처리하지 않음
		if (SubScenarioClearManager.instance.IsGetSubScenarioReward(subData) == false)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		if (OnSubScenarioRewardPrssedEvent != null)
		{
			OnSubScenarioRewardPrssedEvent(subData);
		}
	}

	// OFF 상태 버튼이 선택 되었을 때
	private void OnEnterButtonOffClick(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
	}
	#endregion
}
