/*
 * Drives the guild management popup: Awake fills its labels from the guild string table, OnEnable
 * resets the button states and hooks the clicks plus a back-key popup action, and OnDisable
 * unhooks the same handlers. Every button handler first plays the touch sound. Disband, mark
 * editing and name change each close this popup before continuing. Disband goes through a
 * confirmation box, and only on OK does it record a disband directing event and send the request,
 * while mark editing and name change hand off to other windows. The disband button's on/off state
 * is recomputed on each OpenWindow from the current member list.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildManagePopupGUI : WindowGUI
{
	[SerializeField]
	SpriteOnOff uiGuildReleaseButton;
	[SerializeField]
	SpriteOnOff uiGuildFlagEditorButton;
	[SerializeField]
	SpriteOnOff uiGuildAutoAcceptOnOff;
	
	[SerializeField]
	UIButton uiButtonClose;
	[SerializeField]
	SpriteOnOff uiGuildNameChangeOnOff;
	[SerializeField]
	UILabel uiTitleLabel;

	protected override void Awake()
	{
		uiTitleLabel.text = StringTableManager.GetGuildText( GuildText.GuildManage);
		uiButtonClose.titleText = StringTableManager.GetGuildText( GuildText.GuildManageClose);
	 	uiGuildFlagEditorButton.SetLabel(StringTableManager.GetGuildText(GuildText.GuildMarkEditTitle));
		uiGuildReleaseButton.SetLabel(StringTableManager.GetGuildText(GuildText.GuildDisbandButton));
		uiGuildAutoAcceptOnOff.SetLabel(StringTableManager.GetGuildText(GuildText.GuildAutoAccept));
		uiGuildNameChangeOnOff.SetLabel( StringTableManager.GetGuildText(GuildText.GuildChangeName));
	}

	protected override void OnEnable()
	{
		// Runs before the handlers are added, so each enable starts from all-visible, switched-on
		// defaults.
		UpdateActive();

		// Registers OnClosedEvent as this popup's close action; OnDisable removes the same
		// delegate, so the two calls must stay paired.
		InputController.instance.PushPopup( OnClosedEvent, false);
	
		UIEventListener.Get( uiButtonClose.gameObject).onClick += OnClosedEvent;
		UIEventListener.Get( uiGuildReleaseButton.gameObject).onClick += OnReleaseGuildEvent;
		UIEventListener.Get( uiGuildFlagEditorButton.gameObject).onClick += OnGuildFlgEditorEvent;
		UIEventListener.Get( uiGuildNameChangeOnOff.gameObject).onClick += OnGuildNameChangeEvent;
	}
	
	protected override void OnDisable()
	{ 
		if( InputController.instance != null )
		{
			InputController.instance.RemoveAtPopupAction( OnClosedEvent );
		}	
		
		UIEventListener.Get( uiButtonClose.gameObject).onClick -= OnClosedEvent;
		UIEventListener.Get( uiGuildReleaseButton.gameObject).onClick -= OnReleaseGuildEvent;
		UIEventListener.Get( uiGuildFlagEditorButton.gameObject).onClick -= OnGuildFlgEditorEvent;
		UIEventListener.Get( uiGuildNameChangeOnOff.gameObject).onClick -= OnGuildNameChangeEvent;
	}

	void UpdateActive()
	{
		uiTitleLabel.gameObject.SetActive(true);
		uiButtonClose.gameObject.SetActive(true);
		uiGuildFlagEditorButton.gameObject.SetActive(true);
		uiGuildReleaseButton.gameObject.SetActive(true);
		uiGuildAutoAcceptOnOff.gameObject.SetActive(true);		
		// Name change is always left On here; flag editing is switched Off below only for a closed
		// guild state.
		uiGuildNameChangeOnOff.state = ButtonState.On;		
		uiGuildFlagEditorButton.state = ButtonState.On;
		
		GuildMyInfo userInfo = GuildSystemManager.instance.guilduserinfo;
		
		// Without guild info the flag editor keeps the On state set above.
		if( userInfo.guildInfo != null )
		{	 
			GuildStateType stateType = (GuildStateType)userInfo.guildInfo.guild_state;
			
			//해체 상태
			if( stateType == GuildStateType.Colosed )		
				uiGuildFlagEditorButton.state = ButtonState.Off;
		}
	}
		
	protected override void Start()
	{
	}
	
	protected override void OnDestroy()
	{
	}
	
	public override bool OpenWindow()
	{ 	
		// Recomputed before the base open so the disband state matches the member list whenever
		// the window appears.
		OnUpateGuildDismissButton();
		
		return base.OpenWindow();
	}
	
	public override bool CloseWindow()
	{
		return base.CloseWindow();
	}
	
	void OnClosedEvent( GameObject go )
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		CloseWindow();
	}

	//해체버튼 업데이트
	void OnUpateGuildDismissButton()
	{
		List<GuildCustomMember> members = GuildSystemManager.instance.guilduserinfo.guildMemberList;
	
		int memberLordCount = 0;
		long lordIndex = LordUserManager.instance.myLordData.lordID;
		
		// Counts entries whose lord index differs from the local lord's. Example: a list holding
		// only the player gives 0 and turns disband On; one other member gives 1 and turns it Off.
		// An empty list also gives 0.
		for( int i = 0 ; i < members.Count ; ++i )
		{
			if( lordIndex != members[i].guild_lord_idx )
				++memberLordCount;
		}
		
		if( memberLordCount == 0 )
			uiGuildReleaseButton.state = ButtonState.On;
		else
			uiGuildReleaseButton.state = ButtonState.Off;
	}
	
	void OnReleaseGuildEvent( GameObject go )
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		string alarmMessage = string.Empty;
		
		// An Off button still takes clicks: it shows the condition message with the guild name
		// instead of disbanding.
		if( uiGuildReleaseButton.state == ButtonState.Off )
		{
			alarmMessage = StringTableManager.GetGuildText(GuildText.GuildManagerConditionDismissMessage);
			alarmMessage = string.Format( alarmMessage, GuildSystemManager.instance.guilduserinfo.guildInfo.guild_name);
		
			AlarmManager.instance.AlarmClientMessage(alarmMessage, null, false);
			return;
		}
		
		alarmMessage = StringTableManager.GetGuildText(GuildText.GuildManagerDismissMessage);
		alarmMessage = string.Format( alarmMessage, GuildSystemManager.instance.guilduserinfo.guildInfo.guild_name);
		
		// OnDisbandGuild receives the answer of this select-type message box.
		AlarmManager.instance.AlarmClientMessageSelectType( alarmMessage, OnDisbandGuild, false );
	}
	
	void OnDisbandGuild( MessageBoxResult result)
	{	
		if(result.resultType != MessageBoxResultType.OK)
			return;
		
		// The directing event is stored, with the guild name taken from the current guild info,
		// before the disband request is sent.
		CloseWindow();
	
		GuildReserveEventData data = new GuildReserveEventData();
		data.guildname = GuildSystemManager.instance.guilduserinfo.guildInfo.guild_name;
		
		GuildSystemManager.instance.SetGuildDirectingEvent( GuildDirectingEvent.GuildDisband, data);
		NetworkManager.instance.SendDisbandGuild();
	}
	
	void OnGuildFlgEditorEvent( GameObject go )
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		// The flag button is Off only for a closed guild, and then the click does nothing beyond
		// the sound.
		if( uiGuildFlagEditorButton.state == ButtonState.Off )
			return;
		
		CloseWindow();		
		
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildMarkPopupGUI );
		GUIManager.instance.OpenWindow(WindowType.GuildMarkPopupGUI );
	}
	
	void OnGuildNameChangeEvent( GameObject go )
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
	
		//길드 저명 변경이 불가능하다
		if( uiGuildNameChangeOnOff.state == ButtonState.Off )
			return;
		
		CloseWindow();
		
		GUIManager.instance.OpenWindow( WindowType.ChangeNickNamePopup );
			
		// The popup is opened first and then looked up; if it is not a ShopNickNamePopup,
		// name-change mode is not switched on.
		ShopNickNamePopup nicknamePopup = GUIManager.instance.GetWindow( WindowType.ChangeNickNamePopup) as ShopNickNamePopup;

		if (nicknamePopup != null)
		{
			nicknamePopup.UpdateNameChangeMode(true);
		}	 
	}
}
