/*
 * Drives one side menu button in the main lobby. SetItemData copies a SideMenuControl row into the
 * button and decides whether it is a leaf that navigates to a menu or a group header that expands
 * sub menus. It then locks or unlocks the button by dungeon-clear rules. A press either toggles a
 * group between Open and Closed and asks MainLobbyGUI to reposition the side menu, or navigates
 * for a leaf. SetItemData must run before the button is used.
 */
using UnityEngine;

public class ContentsBtnElements : MonoBehaviour
{
	/// <summary>
	/// None marks a leaf button; Open and Closed are the two states of a group header.
	/// </summary>
	private enum MenuGroupType
	{
		None = -1,
		Open,
		Closed
	}

	public MenuButton uiBtn;

	[SerializeField]
	private UISprite uiBtnIcon;

	[HideInInspector]
	public int uiMenuNum;

	[HideInInspector]
	public int uiMenuOrder;

	[HideInInspector]
	public int uiSubMenuOrder;

	[HideInInspector]
	public MoveToMenuType moveMenuType;

	[HideInInspector]
	public bool isSubMenu;

	private SideMenuControl sideMenuControlData;

	private ContentsBtnElements.MenuGroupType btnGroupType = ContentsBtnElements.MenuGroupType.None;

	private void OnEnable()
	{
		UIEventListener.Get(this.uiBtn.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnBtnPressed);
	}

	private void OnDisable()
	{
		if (this.uiBtn != null)
		{
			UIEventListener.Get(this.uiBtn.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnBtnPressed);
		}
		// Collapses an open group when the button is disabled, so it reappears closed.
		if (this.btnGroupType == ContentsBtnElements.MenuGroupType.Open)
		{
			this.btnGroupType = ContentsBtnElements.MenuGroupType.Closed;
		}
	}

	public bool IsBtnSubMenuGroup()
	{
		// True for both Open and Closed, meaning the button heads a group.
		return !(this.btnGroupType == ContentsBtnElements.MenuGroupType.None);
	}

	public void SetItemData(SideMenuControl data)
	{
		this.uiMenuNum = data.menuNum;
		this.uiMenuOrder = data.menuOrder;
		this.uiSubMenuOrder = data.subMenuOrder;
		this.uiBtn.SetLabel(data.menuTitle);
		this.sideMenuControlData = data;
		// A valid place makes a navigating leaf, and an invalid one makes a group that starts
		// Closed. place is still cast to moveMenuType in both cases.
		if (Global.IsValidValue(data.place))
		{
			this.btnGroupType = ContentsBtnElements.MenuGroupType.None;
		}
		else
		{
			this.btnGroupType = ContentsBtnElements.MenuGroupType.Closed;
		}
		// A valid subMenuOrder marks a sub menu entry, and sub menus hide the icon even when one
		// was assigned above.
		this.isSubMenu = Global.IsValidValue(this.uiSubMenuOrder);
		this.moveMenuType = (MoveToMenuType)data.place;
		if (Global.IsValidValue(data.icon))
		{
			this.uiBtnIcon.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(data.icon, string.Empty);
			this.uiBtnIcon.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(data.icon, string.Empty);
		}
		if (this.isSubMenu)
		{
			this.uiBtnIcon.gameObject.SetActive(false);
		}
		else
		{
			this.uiBtnIcon.gameObject.SetActive(true);
		}
		this.SetMenuButtonOnOff();
	}

	private void OnBtnPressed(GameObject go)
	{
		if (this.IsBtnSubMenuGroup())
		{
			// Stays -1 when a group closes, so RepositionSideMenu gets the menu number only when
			// opening. Example: a Closed group with menuNum 4 becomes Open and passes 4, and
			// pressed again it passes -1.
			int openedMenuNum = -1;
			if (this.btnGroupType == ContentsBtnElements.MenuGroupType.Closed)
			{
				this.btnGroupType = ContentsBtnElements.MenuGroupType.Open;
				openedMenuNum = this.uiMenuNum;
			}
			else
			{
				this.btnGroupType = ContentsBtnElements.MenuGroupType.Closed;
			}
			MainLobbyGUI mainLobbyGUI = GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI;
			mainLobbyGUI.RepositionSideMenu(openedMenuNum);
		}
		else
		{
			GameRule.MoveToMenuFromMainLobby(this.moveMenuType, base.gameObject, this.sideMenuControlData);
		}
	}

	private void SetMenuButtonOnOff()
	{
		// Menu types without a case stay unlocked. A locked Expedition button also gets
		// SetEvent(false), and GuildLobby updates its new badge only when unlocked.
		bool canOpen = true;
		switch (this.moveMenuType)
		{
		case MoveToMenuType.FriendMenu:
		{
			MenuLockType lockType = MenuLockType.Friend;
			canOpen = GameRule.CanOpenMenuByDungeonClear(lockType);
			break;
		}
		case MoveToMenuType.SubScenario:
		{
			MenuLockType lockType = MenuLockType.SubScenario;
			canOpen = GameRule.CanOpenMenuByDungeonClear(lockType);
			break;
		}
		case MoveToMenuType.LaboratoryMenu:
		{
			MenuLockType lockType = MenuLockType.Laboratory;
			canOpen = GameRule.CanOpenMenuByDungeonClear(lockType);
			break;
		}
		case MoveToMenuType.ExpeditionMenu:
		{
			MenuLockType lockType = MenuLockType.Expedition;
			canOpen = GameRule.CanOpenMenuByDungeonClear(lockType);
			if (!canOpen)
			{
				this.uiBtn.SetEvent(false, string.Empty);
			}
			break;
		}
		case MoveToMenuType.LordMenu:
		{
			MenuLockType lockType = MenuLockType.LordMenu;
			canOpen = GameRule.CanOpenMenuByDungeonClear(lockType);
			break;
		}
		case MoveToMenuType.AttendanceCheck:
			canOpen = true;
			break;
		case MoveToMenuType.MonsterInventory:
		{
			MenuLockType lockType = MenuLockType.EquipSet;
			canOpen = GameRule.CanOpenMenuByDungeonClear(lockType);
			break;
		}
		case MoveToMenuType.GuildLobby:
		{
			MenuLockType lockType = MenuLockType.Guild;
			canOpen = GameRule.CanOpenMenuByDungeonClear(lockType);
			if (canOpen)
			{
				if (GuildSystemManager.instance.hasGuildNewInfo)
				{
					this.uiBtn.SetNew(true);
				}
				else
				{
					this.uiBtn.SetNew(false);
				}
			}
			break;
		}
		}
		if (canOpen)
		{
			this.uiBtn.state = ButtonState.On;
		}
		else
		{
			this.uiBtn.state = ButtonState.Off;
		}
	}
}
