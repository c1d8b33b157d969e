/*
 * Runs the guild mark editor. Four tab buttons switch between the mark, mark color, trim and trim
 * color sub-panels, and each panel is fed the current sprite names and colors of the preview flag
 * icon. Edit events from the panels update the preview, and the complete button turns On when the
 * preview differs from the guild's stored mark. For a guild member, the complete button checks
 * cash, converts the preview to server data and asks for confirmation before sending the change.
 * Without a guild, the sub button passes the mark info on through an event and closes. Handlers
 * and the back-key action are added in OnEnable and removed in OnDisable.
 */
using UnityEngine;

public class GuildMarkPopupGUI : WindowGUI
{
	[SerializeField]
	SpriteOnOff[] uiButtonTab;
	[SerializeField]
	SpriteOnOff	uiEditCompleteButton;
	[SerializeField]
	UIButton	uiCloseButton;
	[SerializeField]
	UIButton	uiSubEditMarkButton;
	[SerializeField]
	UILabel		uiTitle;
	[SerializeField]
	UILabel		uiDetailInfo;
	[SerializeField]
	UILabel		uiCashLabel;
	[SerializeField]
	GuildMarkEditGUI uiGuildMarkedit;
	[SerializeField]
	GuildMarkEditColorGUI uiMarkColor;
	[SerializeField]
	GuildMarkBorderGUI	uiMarkBorder;
	[SerializeField]
	GuildMarkBorderColorGUI uiMarkBorderColor;
	[SerializeField]
	PortraitIconAsGuildFlagSmall uiFlagIcon;
	[SerializeField]
	GameObject uiCashMarkGo;

	GuildMarkEditorTabType tabMenu = GuildMarkEditorTabType.GuildMark;
	/// <summary>
	/// Last selected item button; cleared on every tab switch.
	/// </summary>
	SpriteOnOff preButton = null;

	int						needCash;	//비용
	GuildUserType			userType;
	/// <summary>
	/// Filled by OnCompleteEditMark and read by OnCompletedEdit, which indexes elements 0 and 1 and
	/// then clears it.
	/// </summary>
	short[]					sendServerData;
	/// <summary>
	/// Button last reported through OnUpdateSelectMarkButton; reset on both enable and disable.
	/// </summary>
	SpriteOnOff restoreSelectedButton;
	
	protected override void Awake()
	{
		uiTitle.text = StringTableManager.GetGuildText( GuildText.GuildMarkEditTitle );
		uiDetailInfo.text = StringTableManager.GetGuildText( GuildText.GuildMarkEditText );

		// Labels are set only when exactly four tabs exist; any other count leaves them as
		// authored.
		if( uiButtonTab.Length == 4)
		{
   			uiButtonTab[0].SetLabel(	StringTableManager.GetGuildText(GuildText.GuildMark));
			uiButtonTab[1].SetLabel( StringTableManager.GetGuildText(GuildText.GuildMarkColor));
			uiButtonTab[2].SetLabel( StringTableManager.GetGuildText(GuildText.GuildTrim));
			uiButtonTab[3].SetLabel( StringTableManager.GetGuildText(GuildText.GuildTrimColor));
		}
		
		uiSubEditMarkButton.titleText =  StringTableManager.GetGuildText(GuildText.GuildMarkEditComplete);
		// Both labels are the same, so the text does not change with the Off state.
		uiEditCompleteButton.SetOnLabel(  StringTableManager.GetGuildText(GuildText.GuildMarkEditComplete));
		uiEditCompleteButton.SetOffLabel(  StringTableManager.GetGuildText(GuildText.GuildMarkEditComplete));
	}
	 
	protected override void OnEnable()
	{ 
		if( InputController.instance != null )
		{
			InputController.instance.PushPopup( OnCloseWindowEvent, false );
		}

		UIEventListener.Get( uiCloseButton.gameObject).onClick += OnCloseWindowEvent;
		UIEventListener.Get( uiEditCompleteButton.gameObject).onClick += OnCompleteEditMark;
		UIEventListener.Get( uiSubEditMarkButton.gameObject).onClick += OnEditMarkNoMember;

		for( int i = 0 ; i < uiButtonTab.Length ; ++i )
		{
			UIEventListener.Get( uiButtonTab[i].gameObject).onClick += OnTabButton;
		}

		EventGenerator.instance.OnChangeGuildMark += OnChangeGameMark;
		EventGenerator.instance.OnCompleteChangeMark += OnUpdateGuildMark;
		EventGenerator.instance.OnSelectMarkItem += OnSelectMarkItem;

		// Starts Off and becomes On only after an edit event.
		uiEditCompleteButton.state = ButtonState.Off;
		
		// Entry 0 of the custom mark table supplies the change cost.
		GuildMarkCustom needCashGuildMark = GuildMarkCustomManager.instance.data[0];

		if( needCashGuildMark != null )
		{
			// needCash changes only for a master: zero when the guild allows a free change,
			// otherwise the table cost. For other user types it keeps its previous value.
			if( userType == GuildUserType.Master )
			{	
				//길마이면서 비용없이 바뀔수 있다면 무료로 변경한다
				if( GuildSystemManager.instance.guilduserinfo.guildInfo.IsEnableChangeMarkNoCash() )
					needCash = 0;
				else //아니면 비용을 지불해서 변경해라
					needCash = needCashGuildMark.customCost;				
			}
			uiCashLabel.text 		= string.Format(StringTableManager.GetString(UIText.StatInteger), needCash);
		}	
		else
		{
			uiCashLabel.text 		= string.Empty;
		}
				
		restoreSelectedButton = null;
		EventGenerator.instance.OnUpdateSelectMarkButton += OnUpdateSpriteButton;
	}
	 
	protected override void OnDisable()
	{
		if( InputController.instance != null )
		{
			InputController.instance.RemoveAtPopupAction( OnCloseWindowEvent );
		}
		
		UIEventListener.Get( uiCloseButton.gameObject).onClick -= OnCloseWindowEvent;
		UIEventListener.Get( uiEditCompleteButton.gameObject).onClick -= OnCompleteEditMark;
		UIEventListener.Get( uiSubEditMarkButton.gameObject).onClick -= OnEditMarkNoMember;

		
		for( int i = 0 ; i < uiButtonTab.Length ; ++i )
		{
			UIEventListener.Get( uiButtonTab[i].gameObject).onClick -= OnTabButton;
		}

		EventGenerator.instance.OnChangeGuildMark -= OnChangeGameMark;
		EventGenerator.instance.OnCompleteChangeMark -= OnUpdateGuildMark;
		EventGenerator.instance.OnSelectMarkItem -= OnSelectMarkItem;
		
		restoreSelectedButton = null;
		EventGenerator.instance.OnUpdateSelectMarkButton -= OnUpdateSpriteButton;
	}
	 
	protected override void Start()
	{
	}

	protected override void OnDestroy()
	{
	}
	
	public override bool OpenWindow()
	{	
		//초기화
		for( int i = 0 ; i < uiButtonTab.Length ; ++i )
		{
			uiButtonTab[i].gameObject.SetActive(true);
		}
		
		// Read here, so later handlers use the role held when the window opened.
		userType = GuildSystemManager.instance.guildUserType;
		
		UpdateGuildInfo(userType);
		
		// Sets the first tab button On and the others Off before the mark panel opens.
		UpdateTabType( null, GuildMarkEditorTabType.GuildMark);
		OpenTab(GuildMarkEditorTabType.GuildMark);
		
		return base.OpenWindow();
	}
	
	public override bool CloseWindow()
	{
		CloseWindowWithTab();
	
		return base.CloseWindow();
	}
	
	public void OpenTab( GuildMarkEditorTabType type )
	{
		// Each tab switch forgets the previously selected item button.
		preButton = null;
		tabMenu = type;
		
		// All four panels get the preview's current names and colors, so edits made in one tab
		// carry into the next.
		uiGuildMarkedit.UpdateMarkName(uiFlagIcon.spriteMarkName, uiFlagIcon.markColorData);
		uiMarkColor.UpdateMarkName(uiFlagIcon.spriteMarkName, uiFlagIcon.markColorData);
	 
		uiMarkBorder.UpdateTrimName(uiFlagIcon.spriteTrimName, uiFlagIcon.trimColorData);
		uiMarkBorderColor.UpdateTrimName(uiFlagIcon.spriteTrimName, uiFlagIcon.trimColorData);
		
		switch( type )
		{
		case GuildMarkEditorTabType.GuildMark :
			uiGuildMarkedit.OpenWindow();
			uiMarkColor.CloseWindow();
			uiMarkBorder.CloseWindow();
			uiMarkBorderColor.CloseWindow();
			
			break;
		case GuildMarkEditorTabType.GuildMarkColor :
			uiGuildMarkedit.CloseWindow();
			uiMarkColor.OpenWindow();
			uiMarkBorder.CloseWindow();
			uiMarkBorderColor.CloseWindow();
			break;
		case GuildMarkEditorTabType.GuildBorder :
			uiGuildMarkedit.CloseWindow();
			uiMarkColor.CloseWindow();
			uiMarkBorder.OpenWindow();
			uiMarkBorderColor.CloseWindow();
			break;
		case GuildMarkEditorTabType.GuildBorderColor :
			uiGuildMarkedit.CloseWindow();
			uiMarkColor.CloseWindow();
			uiMarkBorder.CloseWindow();
			uiMarkBorderColor.OpenWindow();
			break;
		}
	}
	
	//열려있는 창 모두 닫기
	void CloseWindowWithTab()
	{
		uiGuildMarkedit.CloseWindow();
		uiMarkColor.CloseWindow();
		uiMarkBorder.CloseWindow();
		uiMarkBorderColor.CloseWindow();
	}
	
	/// <summary>
	/// The returned index is cast to GuildMarkEditorTabType, so the order of uiButtonTab must match
	/// that enum's values.
	/// </summary>
	void OnTabButton( GameObject go )
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
				
		//버튼 체인지
		OpenTab( (GuildMarkEditorTabType)UpdateTabType(go, GuildMarkEditorTabType.None) );
	}
	
	//닫기
	void OnCloseWindowEvent( GameObject go )
	{
		CloseWindow();
	}
	
	/// <summary>
	/// Returns the tab index and sets the button states. With a button, the index is its position
	/// in uiButtonTab, or -1 if it is not one of them. Without a button, it is the given type as an
	/// int. Example: pressing uiButtonTab[2] returns 2, turns it On and the other three Off.
	/// </summary>
	int UpdateTabType( GameObject go, GuildMarkEditorTabType tabType)
	{
		int	currentTabType = -1;

		//0: 가문
		//1: 가문 색깔
		//2: 테두리
		//3: 테두리 색깔

		if( go != null )
		{
			for( int i = 0 ; i < uiButtonTab.Length ; ++i )
			{
				if( uiButtonTab[i].gameObject == go )
				{
					currentTabType = i;
					uiButtonTab[i].state = ButtonState.On;	
				}
				else
				{
					uiButtonTab[i].state = ButtonState.Off;
				}
			}
		}
		else
		{
			currentTabType = (int)tabType;
		
			for( int i = 0 ; i < uiButtonTab.Length ; ++i )
			{
				if( i == (int)currentTabType )
				{
					uiButtonTab[i].state = ButtonState.On;	
				}
				else
				{
					uiButtonTab[i].state = ButtonState.Off;	
				}
			}
		}
		
		return currentTabType;
	}
	
	/*
	 * 버튼상태 업데이트
	 */
	void UpdateGuildInfo( GuildUserType type)
	{
		bool isEa = true;
		
		// With no membership, the preview shows a locally built mark and only the sub button is
		// visible. Members instead see their guild's mark, the cost and the complete button.
		if( type == GuildUserType.NoMember || type == GuildUserType.None)
		{
			string[]	imaginalCustom = GuildSystemManager.instance.GetImaginalMarkData(false);
			uiFlagIcon.UpdateGuildMark( imaginalCustom );
			uiCashMarkGo.SetActive( !isEa );
			uiEditCompleteButton.gameObject.SetActive(!isEa);
			uiSubEditMarkButton.gameObject.SetActive(isEa);
		}
		else
		{
			string[]	guildCustom = GuildSystemManager.instance.guilduserinfo.guildInfo.ParsingGuildMarkData();
			uiFlagIcon.UpdateGuildMark( guildCustom );
			uiCashMarkGo.SetActive( isEa );
			uiEditCompleteButton.gameObject.SetActive(isEa);
			uiSubEditMarkButton.gameObject.SetActive(!isEa);
		}
	}
	
	void OnChangeGameMark( EditGuildMarkType type, string data)
	{		
		uiFlagIcon.UpdateGuildMark(type, data);		
		
		//현재형태와 길마형태가 같으면 On상태이고 다르면 Off상태이다
		if( userType == GuildUserType.NoMember || userType == GuildUserType.None)
		{
			uiEditCompleteButton.state = ButtonState.On;
		}
		else
		{		
			// For a member the button is On only while the preview differs from the guild's stored
			// mark, so undoing every edit turns it Off again.
			if( uiFlagIcon.IsCompare( GuildSystemManager.instance.guilduserinfo.guildInfo.ParsingGuildMarkData() ) == false)
				uiEditCompleteButton.state = ButtonState.On;
			else
				uiEditCompleteButton.state = ButtonState.Off;
		}
	}

	/// <summary>
	/// The server took the change: the shown mark is compared with the guild's new one, as at
	/// opening, so a press with nothing changed since sends nothing.
	/// </summary>
	void OnUpdateGuildMark( string[] data)
	{
		uiEditCompleteButton.state = uiFlagIcon.IsCompare( data ) ? ButtonState.Off : ButtonState.On;
	}

	void OnCompleteEditMark(GameObject go)
	{
		// An Off button means there is nothing to send.
		if( uiEditCompleteButton.state == ButtonState.Off )
			return;

		// Checked against needCash, which is zero for a free change.
		if( LordUserManager.instance.lordUser.cash < needCash )
		{
			AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_NOT_ENOUGH_JEWELRY, null, false);
			return;
		}	
				
		// A null result means the preview could not be mapped to server data; the table error is
		// shown instead.
		sendServerData = uiFlagIcon.GetMarkdServerData();
		
		if( sendServerData == null )
		{
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetGuildText(GuildText.ErrorGuildMarkTable) , null, false);
			return;
		}
		
		string alaramMessageFormat = string.Format( StringTableManager.GetGuildText( GuildText.GuildMarkEditNeedJewelry), needCash );

		// Creates the icon message box window before fetching it; OnCompletedEdit receives the
		// answer.
		EventGenerator.instance.UpdateGUI( GUIEventType.Create, WindowType.MessageBoxGUIIcon);
		MessageBoxGUIIcon msgBox = GUIManager.instance.GetWindow(WindowType.MessageBoxGUIIcon) as MessageBoxGUIIcon;

		MessageBoxIconData contents = new MessageBoxIconData();
		contents.SetMessageBoxData(string.Empty, alaramMessageFormat , needCash.ToString(), string.Empty, SpriteManager.GetShopMoneyIconName( RewardType.RedRuby), OnCompletedEdit);

		msgBox.Show( contents );
	}
	
	void OnEditMarkNoMember( GameObject go )
	{
		// Non-members only pass the mark info to listeners; nothing is sent to the server here.
		EventGenerator.instance.UpdateGuildMarkComplete( uiFlagIcon.GetMarkInfo() );
		CloseWindow();
	}
	
	void OnCompletedEdit( MessageBoxResult result)
	{	
		if(result.resultType != MessageBoxResultType.OK)
			return;
				
		// Sends the guild index plus the two values from GetMarkdServerData, then clears the
		// buffer so a later confirmation needs a fresh conversion.
		NetworkManager.instance.SendGetGuildMarkChange(GuildSystemManager.instance.guilduserinfo.guildInfo.guild_idx, sendServerData[0], sendServerData[1]);
		sendServerData = null;
	}
	
	/// <summary>
	/// Keeps one item button selected: the previous one is turned Off and the new one remembered.
	/// The first selection after a tab switch only records it.
	/// </summary>
	void OnSelectMarkItem( SpriteOnOff button)
	{
		if( preButton != null)
		{
			preButton.state = ButtonState.Off;
			preButton = button;
		}
		else
		{
			preButton = button;
		}
	}
		
	/// <summary>
	/// Same single-selection pattern for buttons reported through OnUpdateSelectMarkButton.
	/// </summary>
	void OnUpdateSpriteButton(SpriteOnOff button)
	{
		if( restoreSelectedButton != null)
			restoreSelectedButton.state = ButtonState.Off;
		
		restoreSelectedButton = button;
	}

}
