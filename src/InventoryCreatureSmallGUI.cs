using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small creature picker used for mercenaries and expedition members; the type names what the
/// pick is for and is kept until the next call. An expedition's hero picked is made the lord's
/// mercenary (SendSetHiredSoldier) on confirm. For a dungeon's mercenary it lists the lent
/// creatures of the friends and the recommended lords, and its confirm sends the second start of the
/// dungeon's mode with the picked lord (or none). For an expedition's friends' mercenaries it lists
/// the friends' lent creatures, two of which may be picked (an expedition takes two), handed to the organizer on confirm.
/// </summary>
public class InventoryCreatureSmallGUI : InventoryBaseGUI
{
	private SmallInventoryType inventoryType;

	/// <summary>
	/// The lords whose creatures are listed for a mercenary pick, in the portraits' order.
	/// </summary>
	private readonly List<FriendInfo> mercenaries = new List<FriendInfo>();

	public void SetInventoryType(SmallInventoryType type)
	{
		inventoryType = type;
		maxSelectCount = type == SmallInventoryType.FriendExpeditionMercenary ? 2 : 1;
	}

	public override bool OpenWindow()
	{
		bool opened = base.OpenWindow();
		RefreshList();
		return opened;
	}

	protected override IEnumerable<InventoryDataBase> GetItems()
	{
		if (inventoryType != SmallInventoryType.DungeonMercenary && inventoryType != SmallInventoryType.FriendExpeditionMercenary)
			return base.GetItems();

		mercenaries.Clear();
		List<InventoryDataBase> items = new List<InventoryDataBase>();
		foreach (FriendType friendType in inventoryType == SmallInventoryType.DungeonMercenary ? new FriendType[] { FriendType.Game, FriendType.DungeonRecommendMercenary } : new FriendType[] { FriendType.Game })
		{
			foreach (FriendInfo friend in FriendManager.instance.GetFriendList(friendType))
			{
				if (friend.firstCreatureData == null)
					continue;
				mercenaries.Add(friend);
				items.Add(friend.firstCreatureData);
			}
		}
		return items;
	}

	/// <summary>
	/// A mercenary pick goes on to the dungeon: the second start is sent with the picked lord, -1
	/// for none; its answer closes this window and loads the stage.
	/// </summary>
	protected override void OnConfirmButtonPressed(GameObject go)
	{
		// An expedition's hero pick is made the lord's mercenary (the tutorial's HiredSoldierButton).
		if (inventoryType == SmallInventoryType.ExpeditionCreature)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
			if (selectedItem != null)
				NetworkManager.instance.SendSetHiredSoldier(selectedItem.instanceId);
			CloseWindow();
			return;
		}
		if (inventoryType == SmallInventoryType.FriendExpeditionMercenary)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
			GUIManager.instance.GetWindow<ExpeditionOrganizerGUI>(WindowType.ExpedetionOrganizer).SetFriendMercenaries(selectedPortraits.ConvertAll(portrait => mercenaries[portrait.portraitIndex]));
			CloseWindow();
			return;
		}
		if (inventoryType != SmallInventoryType.DungeonMercenary)
		{
			base.OnConfirmButtonPressed(go);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		long friendIdx = selectedPortraits.Count > 0 ? mercenaries[selectedPortraits[0].portraitIndex].userId : -1;
		NetworkManager.instance.SendStartGame2ndOfDungeon(string.Format("{0:X}", DungeonManager.instance.curDungeonId),
			LordUserManager.instance.lordUser.dungeonKey, friendIdx);
	}
}
