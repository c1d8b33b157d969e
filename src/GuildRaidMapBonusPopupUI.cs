/*
 * Lists in a scrollable popup every passive skill of the current dungeon that has skill data, each
 * with a flag for whether it is invoked. While the popup is open it hides the main GameGUI and
 * stops time. It also routes the popup close action and background taps to closing. CloseWindow
 * reverses each of these steps. UpdateMapBonus fills the parallel datas and invoks lists, and the
 * scroll callback reads them by row index.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class GuildRaidMapBonusPopupUI : WindowGUI 
{
	[SerializeField]private UIButton uiCloseButton;
	[SerializeField]private UIScrollView2 uiIconParent;

	[SerializeField]private UILabel uiPopupTitle;

	[SerializeField]private UISprite uiBackground;

	private List<GuildRaidMapBonusListElement> icons=new List<GuildRaidMapBonusListElement>();

	/// <summary>
	/// Passed to every row; it holds the isFocus argument of the latest UpdateMapBonus call.
	/// </summary>
	private bool isFocusing = false;

	/// <summary>
	/// Parallel lists: invoks[i] says whether datas[i] is invoked.
	/// </summary>
	private List<SkillData> datas=new List<SkillData>();
	private List<bool> invoks = new List<bool>();
	protected override void Awake()
	{
		uiPopupTitle.text = StringTableManager.GetString(UIText.GuildRaidMapBonusPopupTitle);
		datas.Clear();
		invoks.Clear();
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
	}
	
	protected override void OnEnable()
	{
	}
	
	protected override void OnDisable()
	{
	}

	protected override void Start()
	{
	}
	
	protected override void OnDestroy()
	{
		if(uiCloseButton != null)
		{
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseButtonPressed;
		}
	}
	
	public override bool OpenWindow()
	{
		GameGUI gameGUI = GUIManager.instance.uiGameGUI;
		if( gameGUI != null )
		{
			// isShowPopup is set before GameGUI closes, and CloseWindow clears it before reopening
			// GameGUI.
			gameGUI.isShowPopup = true;			
			gameGUI.CloseWindow();
			// Time is stopped only when GameGUI exists, matching CloseWindow, which restores it
			// under the same check.
			GameConfig.instance.StopTimeScale();
		}

		bool result = base.OpenWindow();
		InputController.instance.PushPopup(OnCloseButtonPressed);

		if( uiBackground != null )
		{
			// The background handler is added on every open and removed in CloseWindow, so opens
			// and closes must alternate to keep a single subscription.
			UIEventListener.Get(uiBackground.gameObject).onClick += OnCloseButtonPressed;
		}

		// Opening fills the list without focus; callers that want the highlight call
		// UpdateMapBonus(true) afterwards.
		UpdateMapBonus();

		bool isResetDone = uiIconParent.ResetPosition();
		if(isResetDone == false)
		{
			uiIconParent.UpdateItemCallback();
		}


		return result;
	}
	
	public override bool CloseWindow()
	{
		GameGUI gameGUI = GUIManager.instance.uiGameGUI;
		if( gameGUI != null )
		{
			GameConfig.instance.RestoreTimeScale();
			gameGUI.isShowPopup = false;
			gameGUI.OpenWindow();
		}
		
		if (InputController.instance != null) 
		{
			InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
		}
		
		if( uiBackground != null )
		{
			UIEventListener.Get(uiBackground.gameObject).onClick -= OnCloseButtonPressed;
		}

		return base.CloseWindow();
	}

	public void	UpdateMapBonus(bool isFocus = false)
	{
		isFocusing = isFocus;

		datas.Clear();
		invoks.Clear();

		var skillIds = DungeonPassiveTableManager.GetSkillIds(DungeonManager.instance.curDungeonId);
		SkillData data = null;
		for(int i=0; i<skillIds.Count; ++i)
		{
			int id = skillIds[i];

			data = SkillDataManager.GetData(id);
			if(data == null)
			{
				continue;
			}
			
			// The flag depends on context. With a GameStage instance it is the in-battle
			// invocation condition; without one, focus mode checks the skill against the attack
			// team; otherwise every skill counts as invoked. Skills whose condition fails are
			// still listed here, unlike in GuildRaidMapBonusGUI.
			if(GameStage.instance != null)
				invoks.Add(GameRule.CheckGuildRaidPassiveSkillInvocationCondition(id));
			else if(isFocus)
				invoks.Add(GameRule.CheckGuildRaidPassiveSkillAtAttackTeam(id));
			else
				invoks.Add(true);

			datas.Add(data);
		}
		
		WidgetGUIPrefabs widgetGUIPrefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;		
		uiIconParent.Init(datas.Count, UpdateItemsAsDraggable, widgetGUIPrefab.guildRaidMapBonusListElement.gameObject);
		uiIconParent.UpdateItemCallback();
	}	

	private void	UpdateItemsAsDraggable(UIListItem item, int index)
	{
		var element = item.Target.GetComponent<GuildRaidMapBonusListElement>();
		if(icons.Contains(element) == false)
		{
			icons.Add( element );
		}
		
		// Any row whose index is past the end of datas is hidden.
		if(datas.Count <= index)
		{
			element.gameObject.SetActive(false);
			return;
		}

		element.UpdateDisplay(datas[index], invoks[index], isFocusing);
		element.gameObject.SetActive(true);
	}

	private void	OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
