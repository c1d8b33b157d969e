/*
 * Shows a popup that lists every character in the current stage's player camp and opponent camp,
 * in two scrollable lists of GuildRaidCharacterInfoElement rows. OpenWindow copies and sorts both
 * camps into playerDataList and monsterDataList, then sets up the two UIScrollView2 lists. Each
 * list's row callback binds a recycled element to the sorted entry at its row index. Tapping a row
 * fills the shared CharacterDetailPopupGUI with that character. Opening pushes a popup close
 * action and stops the time scale, and CloseWindow undoes both, so the two calls must stay paired.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildRaidCharacterDetailPopupGUI : WindowGUI
{
	[SerializeField]private UIScrollView2 uiPlayerIconParent;
	[SerializeField]private UIScrollView2 uiMonsterIconParent;
	[SerializeField]private UIButton uiCloseButton;
	[SerializeField]private UILabel uiPopupTitle;

	[SerializeField]private UILabel uiPlayerTitle;
	[SerializeField]private UILabel uiMonsterTitle;
	[SerializeField]private UILabel uiDescTitle;

	/// <summary>
	/// Holds every row element the scroll views have passed to the callbacks, so each one is
	/// subscribed to OnSelectItem once and destroyed in OnDestroy.
	/// </summary>
	private List<GuildRaidCharacterInfoElement> playerList=new List<GuildRaidCharacterInfoElement>();
	private List<GuildRaidCharacterInfoElement> monsterList=new List<GuildRaidCharacterInfoElement>();

	/// <summary>
	/// Sorted copies of the stage camps; row i of each scroll view shows entry i of the matching
	/// list.
	/// </summary>
	private List<Character> playerDataList=new List<Character>();
	private List<Character> monsterDataList=new List<Character>();

	protected override void Awake()
	{
		uiPopupTitle.text = StringTableManager.GetString(UIText.GuildRaidCharacterDetailTitlte);
		uiPlayerTitle.text = StringTableManager.GetString(UIText.GuildRaidCharacterDetailPlayer);
		uiMonsterTitle.text = StringTableManager.GetString(UIText.GuildRaidCharacterDetailMonster);
		uiDescTitle.text = StringTableManager.GetString(UIText.GuildRaidCharacterDetailDesc);
	}

	protected override void OnEnable()
	{
		// The handler is added on enable and removed on disable, so repeated enabling does not
		// stack it.
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
	}

	protected override void OnDisable()
	{
		if(uiCloseButton != null)
		{
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseButtonPressed;
		}
	}


	protected override void Start()
	{
	}

	protected override void OnDestroy()
	{
		for(int i=0;i<playerList.Count;++i)
		{
			if(playerList[i] != null)
			{
				UtilFunc.Destroy(playerList[i].gameObject);
			}
		}

		for(int i=0;i<monsterList.Count;++i)
		{
			if(monsterList[i] != null)
			{
				UtilFunc.Destroy(monsterList[i].gameObject);
			}
		}
	}	

	public override bool OpenWindow()
	{
		// Registers OnCloseButtonPressed as the active popup action; CloseWindow removes the same
		// delegate with RemoveAtPopupAction.
		InputController.instance.PushPopup(OnCloseButtonPressed);

		// The data lists and scroll views are rebuilt before the base window opens, so the rows
		// reflect the camps as they are at this moment.
		UpdateDisplay();

		bool isOpenedWindow = base.OpenWindow();

		// When ResetPosition returns false, UpdateItemCallback is called instead so the rows still
		// get refreshed.
		bool isResetDone = uiPlayerIconParent.ResetPosition();
		if(isResetDone == false)
		{
			uiPlayerIconParent.UpdateItemCallback();
		}

		isResetDone = uiMonsterIconParent.ResetPosition();
		if(isResetDone == false)
		{
			uiMonsterIconParent.UpdateItemCallback();
		}

		// Time stays stopped while the popup is open; CloseWindow restores it.
		GameConfig.instance.StopTimeScale();
        return isOpenedWindow;
	}

	public override bool CloseWindow()
	{
		if (GameConfig.instance != null) 
		{
			GameConfig.instance.RestoreTimeScale();
		}
		
		if (InputController.instance != null) 
		{
			InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
		}

		return base.CloseWindow();
	}


	private void	UpdateDisplay()
	{
		UpdateDataList();

		// Row counts are read from the live camps, not the copied lists; any row whose index is
		// past the end of its sorted list is hidden by the callback.
		int playerCount = GameStage.instance.playerCamp.Count;
		int monsterCount = GameStage.instance.opponentCamp.Count;

		WidgetGUIPrefabs widgetGUIPrefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

		// Both lists build their rows from the same element prefab held by WidgetGUIPrefabs.
		uiPlayerIconParent.Init(playerCount,UpdatePlayerElementAsDraggable, widgetGUIPrefab.guildRaidCharacterInfoElement.gameObject);
		uiMonsterIconParent.Init(monsterCount, UpdateMonsterElementAsDraggable, widgetGUIPrefab.guildRaidCharacterInfoElement.gameObject);
	}

	private void	UpdateDataList()
	{
		playerDataList.Clear();
		for(int i=0;i<GameStage.instance.playerCamp.Count;++i)
		{
			playerDataList.Add(GameStage.instance.playerCamp[i]);
		}

		// The comparers passed here alone decide the order in which rows appear.
		playerDataList.Sort(new PlayerDataSort.PlayerAttackMemberListType());

		monsterDataList.Clear();
		for(int i=0;i<GameStage.instance.opponentCamp.Count;++i)
		{
			monsterDataList.Add(GameStage.instance.opponentCamp[i]);
		}

		monsterDataList.Sort(new MonsterDataSort.MonsterBossAndDungeonMonsterListType());
	}

	private void	UpdatePlayerElementAsDraggable(UIListItem item, int index)
	{
		var element = item.Target.GetComponent<GuildRaidCharacterInfoElement>();
		// The scroll view reuses row objects, so an element is registered only the first time it
		// arrives. The -= before += leaves exactly one subscription even if the handler was
		// already attached.
		if(playerList.Contains(element) == false)
		{
			playerList.Add(element);
			element.OnSelectGuildRaidCharacterInfoEvent -= OnSelectItem;
			element.OnSelectGuildRaidCharacterInfoEvent += OnSelectItem;
		}

		// Guards rows past the copied data: with 5 rows and 4 entries, row index 4 is hidden.
		if(index >= playerDataList.Count)
		{
			element.gameObject.SetActive(false);
			return;
		}

		UpdateElementAtCharacter(element, playerDataList[index]);
	}

	private void	UpdateMonsterElementAsDraggable(UIListItem item, int index)
	{
		var element = item.Target.GetComponent<GuildRaidCharacterInfoElement>();
		if(monsterList.Contains(element) == false)
		{
			monsterList.Add( element );
			element.OnSelectGuildRaidCharacterInfoEvent -= OnSelectItem;
			element.OnSelectGuildRaidCharacterInfoEvent += OnSelectItem;
		}

		if(index >= monsterDataList.Count)
		{
			element.gameObject.SetActive(false);
			return;
		}

		UpdateElementAtCharacter(element, monsterDataList[index]);
	}	

	private void	UpdateElementAtCharacter(GuildRaidCharacterInfoElement element, Character character)
	{
		element.UpdateDisplay(character);
		element.gameObject.SetActive(true);
	}

	private void	OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		CloseWindow();
	}

	/// <summary>
	/// Reuses the shared CharacterDetailPopupGUI window, filling it with the tapped character and
	/// passing true to HideBackground.
	/// </summary>
	private void	OnSelectItem(Character character)
	{
		var gui	= GUIManager.instance.GetWindow(WindowType.CharacterDetailPopupGUI) as CharacterDetailPopupGUI;
		gui.UpdatePopup(character);
		gui.HideBackground(true);
	}
}
