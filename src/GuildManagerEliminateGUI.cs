/*
 * Shows guild members in a scrolling list for the elimination view, with a sort combo box whose
 * choice is saved in GameConfig. OpenWindow caches the guild info and asks the server for fresh
 * data, and the answer arrives through a one-shot event that refreshes the list.
 * UpdateGuildMemberInfo reloads the member list from GuildSystemManager, reorders it with master
 * priority, resizes the scroll view and updates the count label. The scroll callback then binds
 * each visible row. An elimination notice refreshes the list and requests the guild info again.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildManagerEliminateGUI : WindowGUI
{
	[SerializeField]
	UIScrollView2	uiGuildScroll;
	[SerializeField]
	UILabel			uiLabelMemberCount;
	[SerializeField]
	ComboBox		sortPopup;
	
	List<GuildCustomMember>			eliminatelist;	
	FriendSortType []				friendSortType;
	FriendSortType					sortType;
	
	GuildCustomInfo					guidlinfo;
	
	protected override void Awake()
	{
		WidgetGUIPrefabs gameGui = GUIManager.instance.GetWindow( WindowType.WidgetGUIPrefabs ) as WidgetGUIPrefabs;
		// The row prefab comes from the widget prefab window; rows are filled later by
		// UpdateItemsAsDraggable.
		uiGuildScroll.Init(0, UpdateItemsAsDraggable, gameGui.guildMemberListItem.gameObject, -1);
			
		// The array order defines the combo box indices: entry i labels button i, and GetSortIndex
		// maps a saved type back to i.
		friendSortType = new FriendSortType[]
		{
			FriendSortType.Add,
			FriendSortType.DecreaseGrade,
			FriendSortType.IncreaseGrade,
			FriendSortType.LastLoginTime,
			FriendSortType.Name
		};

		for( int i = 0 ; i < friendSortType.Length ; ++i )
		{
			sortPopup.SetPopupButtonName( i , StringTableManager.GetString(friendSortType[i], true) );
		}
		
		sortType = GameConfig.instance.friendSortType;
		sortPopup.SetSelectIndex( GetSortIndex( sortType ) );	
		sortPopup.OnSelectPopupButtonEvent += OnSelectSortPopup;
	}
	
	protected override void OnDestroy()
	{	
		if( sortPopup != null )	sortPopup.OnSelectPopupButtonEvent -= OnSelectSortPopup;
		
		EventGenerator.instance.OnPostAfterReqGuildInfoEvent -= OnUpdateGuildInfo;
	}
	
	protected override void OnEnable()
	{
		UpdateGuildMemberInfo();
		
		// Removing before adding keeps the handler attached once even if OnEnable runs repeatedly.
		EventGenerator.instance.OnGuildMasterRequestMember -= OnEliminateEvent;
		EventGenerator.instance.OnGuildMasterRequestMember += OnEliminateEvent;
	}
	
	protected override void OnDisable()
	{
		EventGenerator.instance.OnGuildMasterRequestMember -= OnEliminateEvent;
	}
	
	
	public override bool OpenWindow()
	{
		guidlinfo = GuildSystemManager.instance.guilduserinfo.guildInfo;
		
		RequestServerGuildInfo();
		
		return base.OpenWindow();
	}
		
	void RequestServerGuildInfo()
	{
		EventGenerator.instance.OnPostAfterReqGuildInfoEvent -= OnUpdateGuildInfo;
		EventGenerator.instance.OnPostAfterReqGuildInfoEvent += OnUpdateGuildInfo;
	 	
		NetworkManager.instance.SendGetMyGuildReRequestInfomation(false);
	}
	
	void OnUpdateGuildInfo()
	{
		// Unsubscribes itself so each server request triggers one refresh.
		EventGenerator.instance.OnPostAfterReqGuildInfoEvent -= OnUpdateGuildInfo;
		
		guidlinfo = GuildSystemManager.instance.guilduserinfo.guildInfo;
		
		UpdateGuildMemberInfo();
	}
	
	//길드 멤버들 갱신
	void UpdateGuildMemberInfo()
	{	
		eliminatelist = GuildSystemManager.instance.guilduserinfo.guildMemberList;

		// Applied on every refresh, including right after a user sort.
		GuildSystemManager.instance.SwapGuildMember(GuildSwap.GuilMasterPriority, eliminatelist );
		
		uiGuildScroll.UpdateTotalCount(eliminatelist.Count);	
		
		// When ResetPosition returns false, the rows are redrawn explicitly so their contents
		// follow the new list.
		if( uiGuildScroll.ResetPosition() == false)
		{
			uiGuildScroll.UpdateItemCallback();
		}
		
		// Shows current over maximum members; for example 12 and 30 give "12/30".
		uiLabelMemberCount.text = string.Format("{0}/{1}", guidlinfo.guild_count, guidlinfo.guild_max_count);
	}
	
	void UpdateItemsAsDraggable( UIListItem item , int index )
	{		
		GuildMemberListItem itemUI = item.Target.GetComponent<GuildMemberListItem>();
		
		// The scroll view can ask for more rows than there are members; the extra rows are hidden.
		if( index >= eliminatelist.Count )
		{
			itemUI.gameObject.SetActive(false);
			return;
		}
			
		itemUI.UpdateDisplay(GuildManagerTabType.Eliment, index, eliminatelist[index]);		
		itemUI.gameObject.SetActive(true);
	}
	
	int	GetSortIndex( FriendSortType type )
	{
		for( int i = 0 ; i < friendSortType.Length ; ++i )
		{
			if( friendSortType[i] == type ) return i;
		}
		
		// A type not in the array falls back to index 0, the Add entry.
		return 0;
	}
	
	void OnSelectSortPopup(int index)
	{	
		eliminatelist = GuildSystemManager.instance.guilduserinfo.guildMemberList;
		
		Sort((FriendSortType)index);
		
		UpdateGuildMemberInfo();
	}
	
	void Sort( FriendSortType type )
	{
		sortType = type;
		// Saved so the next Awake preselects the same sort.
		GameConfig.instance.friendSortType = type;
			
		switch( sortType)
		{
		case FriendSortType.Add :
			eliminatelist.Sort( new GuildFriendSort.AddTypes());
			break;

		case FriendSortType.DecreaseGrade :
			eliminatelist.Sort( new GuildFriendSort.DecreaseGradeTypes());
			break;

		case FriendSortType.IncreaseGrade :
			eliminatelist.Sort( new GuildFriendSort.IncreaseGradeTypes());
			break;

		case FriendSortType.LastLoginTime :
			eliminatelist.Sort(new GuildFriendSort.LastLoginTimeDecreaseTypes());
			break;
			
		case FriendSortType.Name :
			eliminatelist.Sort( new GuildFriendSort.NameTypes());
			break;			
		}	
	}
	
	public void OnExit()
	{
		CloseWindow();
	}
	
	void OnEliminateEvent( GuildManageType mangeType )
	{
		// Other manage types raised through the same event are ignored.
		if( mangeType != GuildManageType.Eliminate)
			return;

		UpdateGuildMemberInfo();
		RequestServerGuildInfo();
	}

}
